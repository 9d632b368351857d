/*
 * Defines a persisted, synchronized code-list record for a contract, which holds a mapped table
 * definition and auto-map settings as strings. Each instance gets a GUID string key and carries
 * server and local timestamps with an IsDeleted flag.
 */
using System;

using System.Runtime.Serialization;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteCodeList", IsPersistent = true)]
    public class OffSiteCodeList : IOfflineBaseChangeableSynchronizedTable
    {
        private bool _IsDeleted = default(bool);
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteCodeList()
        {
        }

        [DataMember]
        [PrimaryKey(0)]
        [SystemField]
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
        /// Stored as a plain string. OffSiteCodeMapping has a property with the same name, but no
        /// attribute here links the two.
        /// </summary>
        [SystemField]
        [DataMember]
        public string MappedTableDefinition { get; set; }

        [DataMember]
        [SystemField]
        public string AutoMapSettings { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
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
    }
}
