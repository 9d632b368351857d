using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    #region Core Entities

    /// <summary>
    /// A schedule of the account: its tasks (OfflineScheduleTask) run at the times its triggers
    /// (OfflineScheduleTrigger) give; each planned run is an OfflineScheduleExecution. The child
    /// lists and the run times shown in the schedule list are not columns.
    /// </summary>
    [DataContract]
    [Entity("OfflineSchedule", IsPersistent = true)]
    public class OfflineSchedule : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineSchedule()
        {
        }

        #endregion

        #region Public Properties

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

        [DataMember]
        [SystemField]
        public string Name { get; set; }

        [DataMember]
        [SystemField]
        public string Description { get; set; }

        /// <summary>
        /// Account the schedule runs in; stored in lower case.
        /// </summary>
        [DataMember]
        [SystemField]
        public string AccountId { get; set; }

        /// <summary>
        /// User the scheduled run logs in as.
        /// </summary>
        [DataMember]
        [SystemField]
        public string UserId { get; set; }

        [DataMember]
        [SystemField]
        public string WindowsUserName { get; set; }

        [DataMember]
        [SystemField]
        public string TaskType { get; set; }

        [DataMember]
        [SystemField]
        public string Properties { get; set; }

        [DataMember]
        [SystemField]
        public OfflineScheduleStatusEnum OfflineScheduleStatus { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDisabled { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset ScheduleStartDateTime { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset? ScheduleExpiryDateTime { get; set; }

        [DataMember]
        [SystemField]
        public int MaxTotalScheduleExecutionCount { get; set; }

        /// <summary>
        /// Hours after the planned time in which a run may still start; -1 means no limit.
        /// </summary>
        [DataMember]
        [SystemField]
        public int MaximumStartDelay { get; set; }

        #endregion

        #region Datarow Helper Properties

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [DataMember]
        [SystemField]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }

        #endregion

        #region Public object methods

        [DataMember]
        public List<OfflineScheduleTask> OfflineScheduledTasks { get; set; }

        [DataMember]
        public List<OfflineScheduleTrigger> OfflineScheduledTriggers { get; set; }

        /// <summary>
        /// The next planned run, as last worked out for this schedule.
        /// </summary>
        public OfflineScheduleExecution OfflineScheduleExecution { get; set; }

        /// <summary>
        /// Shown in the schedule list: the trigger descriptions.
        /// </summary>
        public string Triggers { get; set; }

        /// <summary>
        /// Shown in the schedule list: the earliest planned run still to come.
        /// </summary>
        public DateTimeOffset? NextScheduledRunDateTime { get; set; }

        /// <summary>
        /// Shown in the schedule list: the latest run.
        /// </summary>
        public DateTimeOffset? LastRunDateTime { get; set; }

        public ScheduleExecutionStatusEnum? LastRunExecutionStatus { get; set; }

        #endregion
    }

    #endregion
}
