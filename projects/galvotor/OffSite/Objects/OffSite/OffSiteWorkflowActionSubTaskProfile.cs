/*
 * Defines a stored, serializable row that binds a workflow's action sub-task to a profile. It
 * holds two foreign keys, WorkflowId for OffSiteWorkflow and ProfileId for OffSiteProfile, and
 * each is paired with a navigation property. OffSiteWorkflow reaches these rows through
 * WorkflowActionSubTaskProfiles. ProfileObjectType is kept as free text beside the profile link,
 * and nothing here checks it against the profile.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("OffSiteWorkflowActionSubTaskProfile", IsPersistent = true)]
    [DataContract]
    public class OffSiteWorkflowActionSubTaskProfile: IOfflineBaseChangeableSynchronizedTable
    {
        private string _Id = Guid.NewGuid().ToString();
        [PrimaryKey]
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

		[SystemField]
		[ForeignKey(nameof(Workflow))]
		[DataMember]
        public string WorkflowId { get; set; }

        public OffSiteWorkflow Workflow { get; set; }

        [DataMember]
        [SystemField]
        public string ConfigItemContainerId { get; set; }


		[DataMember]
		[SystemField]
		public string ActionSubTaskId { get; set; }


		[DataMember]
		[SystemField]
		public string ProfileObjectType { get; set; }


		/// <summary>
		/// As with WorkflowId, only this string is serialized. Profile stays null on a deserialized
		/// copy until the reference is loaded or assigned.
		/// </summary>
		[DataMember]
		[ForeignKey(nameof(Profile))]
		[SystemField]
		public string ProfileId { get; set; }

		public OffSiteProfile Profile { get; set; }

		[DataMember]
		[SystemField]
		public DateTimeOffset ServerTimeStamp { get; set; }

		[DataMember]
		[SystemField]
		public DateTimeOffset LocalTimeStamp { get; set; }

		private bool _IsDeleted;
		[DataMember]
		[SystemField]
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
	}
}
