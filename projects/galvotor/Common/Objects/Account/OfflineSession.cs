using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using galvotor.Library;
using galvotor.Library.Attributes;

namespace galvotor.Common.Objects.Account
{
    /// <summary>
    /// A client session on one device for one user; LastActiveTime and IsActive tell whether it is
    /// still in use.
    /// </summary>
    [DataContract]

    [Entity("OfflineSession", IsPersistent = true)]
    public class OfflineSession : IOfflineBaseChangeableSynchronizedTable
    {
        #region Members

        bool _IsDeleted;
        string _Id = System.Guid.NewGuid().ToString();
        /// <summary>
        /// New sessions start active; a session is only inactive after this is set to false
        /// explicitly.
        /// </summary>
        bool _IsActive = true;

        #endregion

        #region Constructors

        public OfflineSession()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// GUID key generated at construction and shared with SessionActions through their
        /// SessionId.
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
        /// Id of user object
        /// </summary>
        [SystemField]
        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// Computer name of current device
        /// </summary>
        [DataMember]
        [SystemField]
        public string ComputerName { get; set; }

        /// <summary>
        /// Host user name
        /// </summary>
        [DataMember]
        [SystemField]
        public string WindowsUser { get; set; }

        /// <summary>
        /// Session start time
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset StartTime { get; set; }

        /// <summary>
        /// Last time when session was active last (updated each 5 sec)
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

        /// <summary>
        /// If Admin is runing in a mode that deletes backups and other irreversible data inside
        /// offline database.
        /// </summary>
        [SystemField]
        [DataMember]
        public SessionModeEnum SessionMode { get; set; }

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

        #region Public object methods

        /// <summary>
        /// Child actions linked by their Session foreign key; not a data member, so it is not
        /// serialized with the session and may be null until loaded.
        /// </summary>
        [CollectionForeignKey("Session")]
        public System.Collections.Generic.IList<OfflineSessionAction> SessionActions { get; set; }

        #endregion
    }
}
