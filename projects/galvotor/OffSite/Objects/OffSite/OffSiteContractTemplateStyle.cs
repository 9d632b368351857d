/*
 * Stores one style for a contract as a synchronized record with a title, a description, text
 * Content and a Logo held as a byte array, plus a ServerTimeStamp and an IsDeleted flag.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteContractTemplateStyle", IsPersistent = true)]
    public class OffSiteContractTemplateStyle : IOfflineBaseSynchronizedTable
    {
        public OffSiteContractTemplateStyle()
        {

        }

        #region fields

        /// <summary>
        /// Each new instance starts with its own 36-character GUID string key.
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
        public string Title { get; set; }
        [DataMember]
        [SystemField]
        public string Description { get; set; }
        [DataMember]
        [SystemField]
        public string Content { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Raw bytes with no initializer, so the value stays null until set; a null logo and an
        /// empty array are different values.
        /// </summary>
        [DataMember]
        [SystemField]
        public byte[] Logo { get; set; }

        #endregion
    }
}
