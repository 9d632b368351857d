using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;
using galvotor.Library;
using galvotor.Library.Attributes;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Common.Objects.Account
{
    #region Core Entities

    /// <summary>
    /// Stores when a schedule fires: a cron statement, the recurrence parameters as a type name
    /// plus serialized text, and start and end boundaries.
    /// </summary>
    [DataContract]
    [Entity("OfflineScheduleTrigger", IsPersistent = true)]
    public class OfflineScheduleTrigger : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// Fresh GUID per instance so triggers created offline do not collide before
        /// synchronisation.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();
        #endregion

        #region Constructors

        public OfflineScheduleTrigger()
        {
        }

        #endregion

        #region Public Properties        

        /// <summary>
        /// DataMember order here differs from other entities but has no effect, since attribute
        /// order does not matter.
        /// </summary>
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

        /// <summary>
        /// Unique Id of Schedule object
        /// </summary>
        [DataMember]
        [ForeignKey("Schedule")]
        [SystemField]
        public string ScheduleId { get; set; }

        /// <summary>
        /// Schedule instance object
        /// </summary>
        public OfflineSchedule Schedule { get; set; }

        /// <summary>
        /// 1 - enabled, 0 - disabled
        /// </summary>
        [DataMember]
        [SystemField]
        public int Enabled { get; set; }

        /// <summary>
        /// Serializable class type containing selected parameters for recurrence type selected
        /// </summary>
        [DataMember]
        [SystemField]
        public string SelectedScheduleRecurrenceDefinitionType { get; set; }

        /// <summary>
        /// Serialized selected schedule parameters based on recurrence type parameter as serialized 
        /// string
        /// </summary>
        [DataMember]
        [SystemField]
        public string SelectedScheduleRecurrenceDefinitionSerialized { get; set; }

        /// <summary>
        /// Cron statement for this trigger
        /// </summary>
        [DataMember]
        [SystemField]
        public string CronStatement { get; set; }

        /// <summary>
        /// Indicates start boundry date time for repetition
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset StartBoundryDateTime { get; set; }

        /// <summary>
        /// 1 - enabled, 0 - disabled
        /// </summary>
        [DataMember]
        [SystemField]
        public int RepeatTaskEnable { get; set; }

        /// <summary>
        /// Every ... at same day, with the same trigger
        /// </summary>
        [DataMember]
        [SystemField]
        public int RepeatTaskEveryPeriodId { get; set; }

        /// <summary>
        /// For ... indicates for how long we should repeat the execution.
        /// </summary>
        [DataMember]
        [SystemField]
        public int RepeatTaskDurationPeriodId { get; set; }

        /// <summary>
        /// 1 - enabled, 0 - disabled
        /// </summary>
        [DataMember]
        [SystemField]
        public int ExpireEnable { get; set; }

        /// <summary>
        /// Indicates end boundry date time for repetition
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset EndBoundryDateTime { get; set; }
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
        [DataMember]
        [SystemField]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }

        /// <summary>
        /// A trigger without a cron statement gives no run times.
        /// </summary>
        public bool IsValid { get { return !string.IsNullOrWhiteSpace(CronStatement); } }
        #endregion
    }

    #endregion
}
