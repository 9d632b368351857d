/*
 * Holds one persisted configuration value as a flat record: a property name and path, a
 * ConfigItemTypeEnum kind, the contract and contract-product ids it belongs to, and its Content as
 * a string. It links upward to a parent OffSiteConfigTree through OffSiteConfigTreeId, whose
 * ForeignKey attribute names the OffSiteConfigTree navigation property declared beside it. Every
 * serialized member carries both DataMember and SystemField, while the IsChanged flag carries
 * neither.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteConfigItem", IsPersistent = true)]
    public class OffSiteConfigItem : IOfflineBaseChangeableSynchronizedTable
    {
        public OffSiteConfigItem()
        {

        }

        #region fields

        /// <summary>
        /// Each new instance starts with a fresh GUID string in the default format, 36 characters
        /// with hyphens, so a key exists before anything assigns one; setting Id replaces it.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        #endregion

        #region properties

        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        [SystemField]
        public string PropertyName { get; set; }

        [DataMember]
        [SystemField]
        public string PropertyPath { get; set; }

        [DataMember]
        [SystemField]
        public ConfigItemTypeEnum ConfigItemType { get; set; }

        [DataMember]
        [SystemField]
        public string ContractId { get; set; }
        [DataMember]
        [SystemField]
        public string ContractProductId { get; set; }

        [DataMember]
        [ForeignKey(@"OffSiteConfigTree")]
        [SystemField]
        public string OffSiteConfigTreeId { get; set; } // element in a OffSiteConfigTree
        /// <summary>
        /// Not a DataMember, so data-contract serialization carries only the id string above and
        /// not the tree object.
        /// </summary>
        public virtual OffSiteConfigTree OffSiteConfigTree { get; set; }

        [DataMember]
        [SystemField]
        public string Content { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }
        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }


        private bool _IsDeleted;
        [DataMember]
        [SystemField]
        public bool IsDeleted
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
        /// IsChanged has no DataMember, so a copy made through data-contract serialization comes
        /// back with it false.
        /// </summary>
        private bool _IsChanged;

        public bool IsChanged
        {
            get
            {
                return _IsChanged;
            }
            set
            {
                _IsChanged = value;
            }
        }

        #endregion

    }
}
