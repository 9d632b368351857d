/*
 * Defines a persisted, synchronized record that maps one value, with its description, to a record
 * id in a mapped table for a contract. Each instance gets a GUID string key and carries server and
 * local timestamps. It has two separate flags, IsDeleted and IsNotMapped, and both are false on a
 * new instance.
 */
using System;

using System.Runtime.Serialization;
using galvotor.Library.Orm;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteCodeMapping", IsPersistent = true)]
    public class OffSiteCodeMapping : IOfflineBaseChangeableSynchronizedTable
    {
        private string _MappedTableRecordId;
        private bool _IsDeleted;
        private bool _IsNotMapped;
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCodeMapping()
        {
        }

        [DataMember]
        [SystemField]
        [PrimaryKey(0)]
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
        public string ContractId { get; set; }

        /// <summary>
        /// Backed by an explicit field, but the accessors add no logic, so it behaves like the
        /// auto-properties around it.
        /// </summary>
        [DataMember]
        [SystemField]
        public string MappedTableRecordId
        {
            get
            {
                return _MappedTableRecordId;
            }
            set
            {
                _MappedTableRecordId = value;
            }
        }

        [DataMember]
        [SystemField]
        public string MappedTableDefinition { get; set; }

        [SystemField]
        [DataMember]
        public string MappedValue { get; set; }

        [DataMember]
        [SystemField]
        public string MappedDescription { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset LocalTimeStamp { get; set; }

        [SystemField]
        [DataMember]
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
        /// Nothing here ties this flag to IsDeleted, so the two can be set in any combination.
        /// </summary>
        [SystemField]
        [DataMember]
        public bool IsNotMapped
        {
            get
            {
                return _IsNotMapped;
            }
            set
            {
                _IsNotMapped = value;
            }
        }
    }
}
