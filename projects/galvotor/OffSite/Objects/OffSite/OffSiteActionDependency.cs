/*
 * Defines a persisted, synchronized record stating that, within the contract in ContractId, the
 * config item container in ConfigItemContainerId depends on the one in
 * DependsOnConfigItemContainerId. Each instance gets a GUID string key and carries server and
 * local timestamps plus an IsDeleted flag.
 */
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteActionDependency", IsPersistent = true)]
    public class OffSiteActionDependency : IOfflineBaseChangeableSynchronizedTable
    {
        private bool _IsDeleted;
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteActionDependency()
        {
        }

        [PrimaryKey(0)]
        [SystemField]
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
        public string ContractId { get; set; }

        [SystemField]
        [DataMember]
        public string ConfigItemContainerId { get; set; }

        /// <summary>
        /// Neither container id has a ForeignKey attribute, so the pair is stored as two plain
        /// strings. The direction of the dependency comes only from which property holds which
        /// container.
        /// </summary>
        [SystemField]
        [DataMember]
        public string DependsOnConfigItemContainerId { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }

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
    }
}
