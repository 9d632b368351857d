/*
 * Defines a persisted log entry for one communication, holding its direction, its
 * CommunicationTypeEnum value and its content as a string. Each instance gets a GUID string key
 * and a UTC creation time when constructed. It has no IsDeleted flag and no synchronization
 * timestamps.
 */
using System;

using System.Runtime.Serialization;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteCommunicationLog", IsPersistent = true)]
    public class OffSiteCommunicationLog : IOfflineBaseClass
    {
        private string _Id = Guid.NewGuid().ToString();
        /// <summary>
        /// Taken from DateTimeOffset.UtcNow, so the offset is zero and the time is when the object
        /// was built, not when it was saved. The setter can replace it.
        /// </summary>
        private DateTimeOffset _CreatedOn = DateTimeOffset.UtcNow;

        public OffSiteCommunicationLog()
        {
        }

        [PrimaryKey(0)]
        [DataMember]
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

        [DataMember]
        [SystemField]
        public DateTimeOffset CreatedOn
        {
            get
            {
                return _CreatedOn;
            }
            set
            {
                _CreatedOn = value;
            }
        }

        [DataMember]
        [SystemField]
        public CommunicationDirectionEnum CommunicationDirection { get; set; }

        [SystemField]
        [DataMember]
        public CommunicationTypeEnum CommunicationType { get; set; }

        [SystemField]
        [DataMember]
        public string Content { get; set; }
    }
}
