using System;
using galvotor.Library.Orm.DataQuery;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Enums;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using galvotor.OffSite.Objects.DbDataQuery;

namespace galvotor.OffSite.Objects.OffSite
{
    /// <summary>
    /// Persisted and data-contract serialized record of a deferred data query, kept with the
    /// configuration tree it was made under and a deletion flag for synchronization.
    /// </summary>
    [DataContract]
    [Entity("OffSiteDbDataQuery", IsPersistent = true)]
    public class OffSiteDbDataQuery : galvotor.Library.Orm.DataQuery.DbDataQuery, IOfflineBaseChangeableSynchronizedTable
    {
        private bool _IsDeleted;
        /// <summary>
        /// Each new instance gets a fresh GUID string as its key, so records created offline do not
        /// collide before the hub sees them.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        public OffSiteDbDataQuery()
        {

        }


        /// <summary>
        /// Hides the base class Id with new; code holding the object as the base type reads the
        /// base member, not this key.
        /// </summary>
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
        /// The ContractId referenced to this request
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContractId { get; set; }

        /// <summary>
        /// The ProductId that made the original request
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContractProductId { get; set; }


        [DataMember]
        [SystemField]
        public string PropertyName { get; set; }

        [DataMember]
        [SystemField]
        public string PropertyPath { get; set; }


        /// <summary>
        /// The OffSite Configuration Tree at the time of the DataQuery
        /// </summary>
        [SystemField]
        [DataMember]
        [ForeignKey("OffSiteConfigTree")]
        public string OffSiteConfigTreeId { get; set; }

        /// <summary>
        /// The OffSite Configuration Tree at the time of the DataQuery
        /// </summary>
        public virtual OffSiteConfigTree OffSiteConfigTree { get; set; }


        [DataMember]
        [SystemField]
        public string DataType
        {
            get;
            set;
        }

        /// <summary>
        /// Declared with new, so this value is separate from the base DbDataQueryType and only this
        /// one carries DataMember and SystemField here.
        /// </summary>
        [DataMember]
        [SystemField]
        public new DbDataQueryTypeEnum DbDataQueryType { get; set; }





        /// <summary>
        /// The time the original request arrived at the server
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }


        /// <summary>
        /// The time the original request was done
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }



        /// <summary>
        /// Deletion is a flag rather than a row removal, so the deletion itself can be
        /// synchronized; new hides any base IsDeleted.
        /// </summary>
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





    }
}
