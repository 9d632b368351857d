using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using galvotor.Library;
using galvotor.Library.Attributes;
using System.ComponentModel.DataAnnotations;

namespace galvotor.Common.Objects.Account
{
    #region Core Entities

    /// <summary>
    /// Links a schedule to a task and orders it within that schedule; rows are synchronised with
    /// the cloud service.
    /// </summary>
    [DataContract]
    [Entity("OfflineScheduleTask", IsPersistent = true)]
    public class OfflineScheduleTask : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// Each new instance gets its own GUID key; assign Id explicitly when loading an existing
        /// row.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();
        bool _Enabled = true;

        #endregion

        #region Constructors

        public OfflineScheduleTask()
        {
        }

        #endregion

        #region Public Properties        

        /// <summary>
        /// Primary key of the row; changing it after saving makes the row look like a new record.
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
        /// Unique Id of Schedule object
        /// </summary>
        [SystemField]
        [DataMember]
        [ForeignKey("Schedule")]
        public string ScheduleId { get; set; }
        /// <summary>
        /// Schedule instance object
        /// </summary>
        public OfflineSchedule Schedule { get; set; }

        /// <summary>
        /// Sequence of ataks inside schedule specific it should be executed in (if there are multiple tasks assigned
        /// to same schedule). Goes from 1 to n, where 1, 2, will be executed first, 3, 4 - in parallel after that, etc.
        /// </summary>
        [DataMember]
        [SystemField]
        public long Sequence { get; set; }

        /// <summary>
        /// Unique ID of the Task, this task is assigned to (serialized)
        /// </summary>
        [DataMember]
        [SystemField]
        public string TaskId { get; set; }

        /// <summary>
        /// Tells whether task is allowed to execute in parallel with other tasks (Sequence of this task will be ignored then)
        /// </summary>
        [DataMember]
        [SystemField]
        public bool ConcurrentExecutionAllowed { get; set; }

        /// <summary>
        /// Only enabled tasks of a schedule are run; a new task is enabled.
        /// </summary>
        [DataMember]
        [SystemField]
        public bool Enabled { get { return _Enabled; } set { _Enabled = value; } }

        /// <summary>
        /// The task is still run when its schedule is started late.
        /// </summary>
        [DataMember]
        [SystemField]
        public bool MustSucceed { get; set; }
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

        #endregion

        /// <summary>
        /// Navigation object sent with the data contract but not marked as a system field, unlike
        /// TaskId; keep it consistent with TaskId when both are set.
        /// </summary>
        [DataMember]
        public OfflineTask Task { get; set; }
    }

    #endregion
}
