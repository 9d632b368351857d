/*
 * Holds one managed list entry as a data-contract type that implements the synchronized table
 * interface. Each entry has a list type name, content text, owning contract, server timestamp and
 * deletion flag. It carries no ORM entity, key or system field attributes.
 */
using System;
using System.Xml.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
	[DataContract]
	public class OffSiteManagedListItem : IOfflineBaseSynchronizedTable
    {
        /// <summary>
        /// Seeded with a new GUID string at construction, so each new item has an Id until a caller
        /// replaces it.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        public OffSiteManagedListItem()
        {

        }



        [DataMember]
        public new string Id
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }




        [DataMember]
        public string ManagedListTypeName { get; set; }




        [DataMember]
        public string Content { get; set; }




		/// <summary>
		/// The ServerTimeStamp of the offline object on the Hub.
		/// </summary>
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }





		[DataMember]
		public string ContractId { get; set; }


		[DataMember]
		public bool IsDeleted { get; set; }
    }
}
