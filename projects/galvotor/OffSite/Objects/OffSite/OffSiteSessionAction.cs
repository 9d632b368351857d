using System;
using System.Xml.Serialization;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Enums;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
	/// <summary>
	/// Persisted record of one action within a session, with its state, timing and execution
	/// context.
	/// </summary>
	[Entity("OffSiteSessionAction", IsPersistent = true)]
	[DataContract]
	public class OffSiteSessionAction : IOfflineBaseChangeableSynchronizedTable, IOffSiteSessionAction
    {
        /// <summary>
        /// A fresh GUID string is assigned per action so that actions created offline do not
        /// collide.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        /// <summary>
        /// A new action starts active.
        /// </summary>
        private bool _IsActive = true;
	    private bool _IsDeleted;
        public OffSiteSessionAction()
        {

        }




        [SystemField]
        [DataMember]
        [PrimaryKey(0)]
        public new string Id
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
        /// Foreign key to OffSiteSession; it must match an existing session Id for the Session
        /// navigation to resolve.
        /// </summary>
        [SystemField]
        [ForeignKey("Session")]
        [DataMember]
        public string SessionId
        {
            get;
            set;
        }

        /// <summary>
        /// Has no DataMember, so only SessionId crosses the data contract.
        /// </summary>
        public OffSiteSession Session { get; set; }







        /// <summary>
        /// A second session identifier kept apart from SessionId.
        /// </summary>
        [SystemField]
        [DataMember]
        public string DatabaseSessionId { get; set; }



        /// <summary>
        /// The action classification identifies the type of access to the 
        /// which this SessionAction is made.
        /// </summary>
        [DataMember]
        [SystemField]
        public OffSiteSessionActionClassificationEnum ActionClassification { get; set; }


        /// <summary>
        /// The action type is used to identify the entity on which the action was performed.
        /// </summary>
        [DataMember]
        [SystemField]
        public string ActionType { get; set; }


        /// <summary>
        /// Identifies the entity instance named by ActionType.
        /// </summary>
        [SystemField]
        [DataMember]
        public string ActionId { get; set; }



        /// <summary>
        /// The state of the action invoked.
        /// </summary>
        [DataMember]
        [SystemField]
        public SessionActionStateEnum ActionState { get; set; }


        /// <summary>
        /// The description of the action state.
        /// </summary>
        [SystemField]
        [DataMember]
        public string ActionStateDescription { get; set; }



        /// <summary>
        /// The StartTime of the action invoked.
        /// </summary>
        [DataMember]
        [SystemField]
        public DateTimeOffset StartTime { get; set; }



        /// <summary>
        /// The EndTime of the action invoked.  May also be the time that
        /// and exception was captured.
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset EndTime { get; set; }




        /// <summary>
        /// Kept apart from EndTime, so an action that is still running can show its recent
        /// activity.
        /// </summary>
        [SystemField]
        [DataMember]
        public DateTimeOffset LastActiveTime { get; set; }




        [SystemField]
        [DataMember]
        public new bool IsActive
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


	    /// <summary>
	    /// Execution context stored as a single string.
	    /// </summary>
	    [SystemField]
	    [DataMember]
	    public string ActionExecutionContextContent { get; set; }

		[SystemField]
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }


		/// <summary>
		/// The time this server record was last updated.
		/// </summary>
		[SystemField]
		[DataMember]
		public DateTimeOffset LocalTimeStamp { get; set; }


		/// <summary>
		/// A deletion is carried as a flag so that it can be synchronized.
		/// </summary>
		[DataMember]
		[SystemField]
		public new bool IsDeleted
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
