using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using galvotor.Library;
using galvotor.Library.Attributes;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Common.Objects.Account
{
    #region Core Entities

    /// <summary>
    /// One row per planned run of a schedule, persisted in the offline database and synchronised;
    /// IsDeleted carries no DataMember, so it is not serialized and a deserialized copy always
    /// reads false.
    /// </summary>
    [DataContract]
    [Entity("OfflineScheduleExecution", IsPersistent = true)]
    public class OfflineScheduleExecution : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// A new GUID is assigned at construction, so every instance has a key before saving;
        /// deserialization or the ORM can overwrite it through the setter.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();

        #endregion

        #region Constructors

        public OfflineScheduleExecution()
        {
        }

        #endregion

        #region Public Properties        

        /// <summary>
        /// Key is the string form of a GUID, so comparisons are by exact text and case matters.
        /// </summary>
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

        /// <summary>
        /// Unique id of the schedule
        /// </summary>
        [DataMember]
        [SystemField]
        public string ScheduleId { get; set; }

        /// <summary>
        /// Task queued/started/error/finished status
        /// </summary>
        [DataMember]
        [SystemField]
        public ScheduleExecutionStatusEnum ExecutionStatus { get; set; }

        /// <summary>
        /// Date and time when task is planned to be executed
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset PlannedExecutionDateTime { get; set; }

        /// <summary>
        /// Date and time when task is actually started
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset? StartExecutionDateTime { get; set; }

        /// <summary>
        /// Date and time when task is actually finished
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset? EndExecutionDateTime { get; set; }

        /// <summary>
        /// When error has ocurred, error description goes here
        /// </summary>
        [DataMember]
        [SystemField]
        public string ExecutionResult { get; set; }
        #endregion

        #region Datarow Helper Properties        

        /// <summary>
        /// Timestamp in cloud session
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Timestamp in original session
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }

        /// <summary>
        /// Database delete flag
        /// </summary>
        [SystemField]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }
        #endregion
    }

    #endregion
}
