/*
 * Records one database session run for a workflow: its workflow id and name, auto-execute type,
 * status and description, start time, duration in ticks, last active time, the OS and framework
 * versions, and the database and application paths. It links to the OffSiteSession that created it
 * through CreatedBySessionId, whose ForeignKey names the CreatedBySession navigation property.
 * Besides the synchronization interface it also implements IOffSiteDatabaseSession.
 */
using System;
using System.Runtime.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity(@"OffSiteDatabaseSession", IsPersistent = true)]
    public class OffSiteDatabaseSession : IOfflineBaseChangeableSynchronizedTable, IOffSiteDatabaseSession
    {
        public OffSiteDatabaseSession()
        {

        }

        #region fields

        private string _Id = Guid.NewGuid().ToString();

        /// <summary>
        /// Sessions start active: IsActive is true on a new instance unless set otherwise, while
        /// IsDeleted starts false.
        /// </summary>
        private bool _IsActive = true;

        private bool _IsDeleted;

        private string _StatusDescription;

        private string _OsVersion;

        private string _NetFrameworkVersion;

        private string _DatabasePath;

        private string _ApplicationPath;

        #endregion

        #region properties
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
        public string WorkflowId { get; set; }

        [SystemField]
        [DataMember]
        public string WorkflowName { get; set; }
        /// <summary>
        /// Enum properties hold the value 0 when not assigned, which is whatever member the enum
        /// maps to 0, if any.
        /// </summary>
        [SystemField]
        [DataMember]
        public AutoExecuteTypesEnum AutoExecuteTypes { get; set; }

        [DataMember]
        [SystemField]
        public OffSiteDatabaseSessionStatusEnum Status { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Stored as a raw long count rather than a TimeSpan, and nothing here keeps it in step
        /// with StartTime and LastActiveTime.
        /// </summary>
        [DataMember]
        [SystemField]
        public long DurationInTicks { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset LastActiveTime { get; set; }

        [DataMember]
        [SystemField]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                _IsActive = value;
            }
        }

        [SystemField]
        [ForeignKey("CreatedBySession")]
        [DataMember]
        public string CreatedBySessionId { get; set; }
        /// <summary>
        /// Not a DataMember, so data-contract serialization carries only CreatedBySessionId and not
        /// the session object.
        /// </summary>
        public OffSiteSession CreatedBySession { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset LocalTimeStamp { get; set; }

        /// <summary>
        /// A long here, separate from the int Version on OffSiteDBVersion; it starts at 0.
        /// </summary>
        [SystemField]
        [DataMember]
        public long Version { get; set; }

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
        /// These string properties use explicit backing fields with no extra logic, so they start
        /// null and accept any value, including null.
        /// </summary>
        [SystemField]
        [DataMember]
        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }

        [SystemField]
        [DataMember]
        public string OsVersion
        {
            get { return _OsVersion; }
            set { _OsVersion = value; }
        }

        [DataMember]
        [SystemField]
        public string NetFrameworkVersion
        {
            get { return _NetFrameworkVersion; }
            set { _NetFrameworkVersion = value; }
        }

        [DataMember]
        [SystemField]
        public string DatabasePath
        {
            get { return _DatabasePath; }
            set { _DatabasePath = value; }
        }

        [SystemField]
        [DataMember]
        public string ApplicationPath
        {
            get { return _ApplicationPath; }
            set { _ApplicationPath = value; }
        }
        #endregion
    }
}
