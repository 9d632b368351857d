/*
 * Defines a stored, serializable row that attaches a sub-task setting to a workflow. WorkflowId is
 * the stored foreign key and Workflow is the matching navigation property, which OffSiteWorkflow's
 * WorkflowActionSubTaskCapabilities collection names as its back reference. The row also names a
 * config item container and an action sub-task by string id, and carries one history flag.
 */
using galvotor.Library.Attributes;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteWorkflowActionSubTaskCapability", IsPersistent = true)]
    public class OffSiteWorkflowActionSubTaskCapability: IOfflineBaseChangeableSynchronizedTable
    {
        private string _Id = Guid.NewGuid().ToString();
        [SystemField]
		[DataMember]
		[PrimaryKey]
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
		/// ForeignKey names the navigation property that this id stands for. Only the id is
		/// serialized, so the id and Workflow can disagree if one is changed without the other.
		/// </summary>
		[SystemField]
        [DataMember]
		[ForeignKey(nameof(Workflow))]
        public string WorkflowId { get; set; }

        /// <summary>
        /// This property is not a DataMember, so a deserialized copy arrives with it null even when
        /// WorkflowId is set.
        /// </summary>
        public OffSiteWorkflow Workflow { get; set; }

        [DataMember]
        [SystemField]
        public string ConfigItemContainerId { get; set; }


        [DataMember]
        [SystemField]
        public string ActionSubTaskId { get; set; }


        [DataMember]
        [SystemField]
        public bool CreateAndRegisterHistory { get; set; }

		[SystemField]
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }

		[SystemField]
		[DataMember]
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
