using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// Stores a serialized task definition together with its type name, so the system can rebuild
    /// the task object from text.
    /// </summary>
    [DataContract]

    [Entity("OfflineTask", IsPersistent = true)]
    public class OfflineTask : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        /// <summary>
        /// Each task gets a GUID key when created; OfflineScheduleTask.TaskId refers to this value.
        /// </summary>
        string _Id = Guid.NewGuid().ToString();
        #endregion

        #region Constructors

        public OfflineTask()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Primary key referenced by schedule tasks; changing it orphans those links.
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

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }

        /// <summary>
        /// Account unique ID (all account entities should have this property defined)
        /// </summary>
        [DataMember]
        [SystemField]
        public string AccountId { get; set; }

        /// <summary>
        /// Related contract unique id - taken from public session cache
        /// </summary>
        [DataMember]
        [SystemField]
        public string ContractId { get; set; }


        /// <summary>
        /// Serialized task
        /// </summary>
        [DataMember]
        [SystemField]
        public string TaskDefinition { get; set; }

        /// <summary>
        /// Indicates what type is this task, so that system can deserialize it
        /// </summary>
        [DataMember]
        [SystemField]
        public string TaskDefinitionType { get; set; }

        /// <summary>
        /// Description of the task that user can specify, to know what the task does.
        /// Note that task name can be overriden in tasklist, but by default they take task name from task descriptor
        /// </summary>
        [DataMember]
        [SystemField]
        public string TaskDescription { get; set; }

        /// <summary>
        /// Name of the task
        /// </summary>
        [DataMember]
        [SystemField]
        public string TaskName { get; set; }

        /// <summary>
        /// Task-level concurrency flag; OfflineScheduleTask carries its own flag per schedule link.
        /// </summary>
        [DataMember]
        [SystemField]
        public bool ConcurrentExecutionAllowed { get; set; }

        /// <summary>
        /// Task queued/started/error/finished status
        /// </summary>
        [DataMember]
        [SystemField]
        public TaskStatusEnum TaskStatus { get; set; }
        /// <summary>
        /// Product scope of the task, stored and synchronised with the other task fields.
        /// </summary>
        [DataMember]
        [SystemField]
        public ProductScopeEnum ProductType { get; set; }
        #endregion

        #region Datarow Helper Properties
        
        /// <summary>
        /// Database delete flag
        /// </summary>
        [SystemField]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }
        #endregion        
    }
}
