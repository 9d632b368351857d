/*
 * Keeps a named profile bound to a contract product, with its object type and free-form content,
 * as a persistent data-contract entity. It implements the changeable synchronized table interface
 * and records both a LocalTimeStamp and a ServerTimeStamp, alongside a deletion flag.
 */
using System;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
	[DataContract]
	[Entity("OffSiteProfile", IsPersistent = true)]
    public class OffSiteProfile : IOfflineBaseChangeableSynchronizedTable
    {
        /// <summary>
        /// Primary key value, a fresh GUID string for each instance unless replaced through Id.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        private bool _IsDeleted;
        public OffSiteProfile()
        {

        }







        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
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



        /// <summary>
        /// The ProductId of the ClientFramework using this profile.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContractProductId { get; set; }



        [DataMember]
        [SystemField]
        public string DisplayName { get; set; }


        /// <summary>
        /// This is the ProductId of the framework that created this profile
        /// </summary>
        [DataMember]
        [SystemField]
        public string ProfileObjectType { get; set; }

        /// <summary>
        /// Stored as a plain string, and the shown code imposes no format on it, so readers and
        /// writers have to agree on how it is encoded.
        /// </summary>
        [DataMember]
        [SystemField]
        public string Content { get; set; }


        [DataMember]
        [SystemField]
        public new bool IsDeleted
        {
            get
            {
                return _IsDeleted;
            }
            set
            {
                _IsDeleted = value;
            }
        }





        /// <summary>
        /// Unset timestamps hold default(DateTimeOffset), the minimum value, and never null.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }



        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }
    }
}
