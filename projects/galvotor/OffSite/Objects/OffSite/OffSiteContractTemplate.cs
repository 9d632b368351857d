/*
 * Stores one named template for a contract as a flat synchronized record: a data type, a title and
 * the template text, with a ServerTimeStamp and an IsDeleted flag but no LocalTimeStamp or
 * IsChanged.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteContractTemplate", IsPersistent = true)]
    public class OffSiteContractTemplate : IOfflineBaseSynchronizedTable
    {
        public OffSiteContractTemplate()
        {

        }

        #region fields

        /// <summary>
        /// Every new instance gets a fresh 36-character GUID string as its key.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        #endregion

        #region properties
        [DataMember]
        [SystemField]
        [PrimaryKey(0)]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public string ContractId { get; set; }
        [DataMember]
        [SystemField]
        public string DataType { get; set; }
        [DataMember]
        [SystemField]
        public string Title { get; set; }
        [DataMember]
        [SystemField]
        public string Template { get; set; }

        /// <summary>
        /// A plain auto-property, so setting it removes nothing by itself.
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }


        #endregion
    }
}
