using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// One action within a session, with its state and timing; synchronised like its parent
    /// session.
    /// </summary>
    [DataContract]

    [Entity("OfflineSessionAction", IsPersistent = true)]
    public class OfflineSessionAction : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        string _Id = System.Guid.NewGuid().ToString();
        /// <summary>
        /// Actions start active, mirroring the session default.
        /// </summary>
        bool _IsActive = true;

        #endregion

        #region Constructors

        public OfflineSessionAction()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// GUID key assigned at construction; the ORM or deserializer may replace it.
        /// </summary>
        [SystemField]
        [DataMember]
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

        /// <summary>
        /// Id of session object
        /// </summary>
        [SystemField]
        [DataMember]
        [ForeignKey("Session")]
        public string SessionId { get; set; }
        /// <summary>
        /// Navigation to the parent session, resolved through SessionId; not serialized.
        /// </summary>
        public OfflineSession Session { get; set; }

        /// <summary>
        /// Type that defines state in which action was started.
        /// </summary>
        [SystemField]
        [DataMember]
        public String ActionType { get; set; }

        /// <summary>
        /// Session action state
        /// </summary>
        [SystemField]
        [DataMember]
        public SessionActionStateEnum ActionState { get; set; }

        /// <summary>
        /// Description of action state
        /// </summary>
        [SystemField]
        [DataMember]
        public String ActionStateDescription { get; set; }

        /// <summary>
        /// Session start time
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Sets value only if laststate has changed
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset LastActiveTime { get; set; }

        /// <summary>
        /// If active, sessionTime is updated (each 5s), otherwise session is considered to not be in use.
        /// </summary>
        [SystemField]
        [DataMember]
        public bool IsActive { get { return _IsActive; } set { _IsActive = value; } }
        #endregion

        #region Datarow Helper Properties

        /// <summary>
        /// Timestamp in cloud session
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        /// <summary>
        /// Timestamp in original session
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset LocalTimeStamp { get; set; }

        
        /// <summary>
        /// Database delete flag
        /// </summary>
        [SystemField]
        [DataMember]
        public bool IsDeleted { get { return _IsDeleted; } set { _IsDeleted = value; } }
        #endregion
    }
}
