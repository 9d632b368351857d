/*
 * Represents one node in a hierarchy of configuration containers, keyed by a GUID string and
 * pointing at its parent only through the ParentId string. Its children come in two lists:
 * OffSiteConfigItems and OffSiteDbDataQuerys. The CollectionForeignKey name on OffSiteConfigItems
 * matches the OffSiteConfigTree navigation property and foreign key on OffSiteConfigItem. Neither
 * list is a DataMember or is initialized, so both stay null until filled and are left out of
 * data-contract serialization.
 */
using galvotor.Library.ConfigItems;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteConfigTree", IsPersistent = true)]
    public class OffSiteConfigTree : IOfflineBaseChangeableSynchronizedTable
    {
        public OffSiteConfigTree()
        {

        }

        #region fields

        /// <summary>
        /// A fresh 36-character GUID string per instance, so nodes can be linked by Id as soon as
        /// they are constructed.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        #endregion

        #region properties
        [SystemField]
        [PrimaryKey(0)]
        [DataMember]
        public string Id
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
        [SystemField]
        [DataMember]
        public string ObjectName { get; set; }

        [DataMember]
        [SystemField]
        public string PropertyName { get; set; }

        /// <summary>
        /// Plain string with no ForeignKey attribute, so nothing in this class checks that a node
        /// with this id exists.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ParentId { get; set; }

        [DataMember]
        [SystemField]
        public string ContractId { get; set; }

        [DataMember]
        [SystemField]
        public string ProductId { get; set; }

        [DataMember]
        [SystemField]
        public string ContractProductId { get; set; }


        [DataMember]
        [SystemField]
        public string ConfigItemContainerName { get; set; }

        [DataMember]
        [SystemField]
        public string PropertyPath { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }


        [CollectionForeignKey("OffSiteConfigTree")]
        public virtual List<OffSiteConfigItem> OffSiteConfigItems { get; set; }



        [CollectionForeignKey("OffSiteConfigTree")]
        public virtual List<OffSiteDbDataQuery> OffSiteDbDataQuerys { get; set; }

        [SystemField]
        [DataMember]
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
        /// Has no DataMember, so it is not part of the data contract and a serialized copy returns
        /// with it false.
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
