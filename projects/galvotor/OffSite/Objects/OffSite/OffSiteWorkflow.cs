/*
 * Defines a stored, serializable workflow record. Its DataMember properties hold the scalar
 * settings. Three collection properties, marked CollectionForeignKey, link child rows: post-import
 * actions, sub-task profiles and sub-task capabilities. Each child points back here through its
 * own Workflow property and stores the link as WorkflowId. The collections carry no DataMember, so
 * DataContract serialization sends only the scalar fields. The collections have no initializer, so
 * they stay null until something assigns them.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [DataContract]
    [Entity("OffSiteWorkflow", IsPersistent=true)]
    public class OffSiteWorkflow : IOfflineBaseChangeableSynchronizedTable
	{
		/// <summary>
		/// Each new instance gets a fresh GUID string as its key when it is created. The public
		/// setter lets any assigned value replace that key.
		/// </summary>
		private string _Id = Guid.NewGuid().ToString();
		[DataMember]
		[SystemField]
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

        [DataMember]
        [SystemField]
        public string DisplayName { get; set; }

        [DataMember]
        [SystemField]
        public string Description { get; set; }

        [DataMember]
        [SystemField]
        public bool IsDefault { get; set; }

        [DataMember]
        [SystemField]
        public bool SendPartnerUploadNoSuccessNotification { get; set; }

        [DataMember]
        [SystemField]
        public bool SendPartnerUploadSuccessNotification { get; set; }

        [DataMember]
        [SystemField]
        public OffSiteWorkflowTypeEnum WorkflowType { get; set; }

        [DataMember]
        [SystemField]
        public AutoExecuteTypesEnum AutoExecuteTypes { get; set; }

        [DataMember]
        [SystemField]
        public int NumberOfSessionsToKeep { get; set; }

        /// <summary>
        /// The name passed is the child property that holds the back reference, so children are
        /// matched through that property's foreign key, WorkflowId.
        /// </summary>
        [CollectionForeignKey(nameof(OffSiteWorkflowPostImportAction.Workflow))]
        public IList<OffSiteWorkflowPostImportAction> OffSiteWorkflowPostImportActions { get; set; }

        [CollectionForeignKey(nameof(OffSiteWorkflowActionSubTaskProfile.Workflow))]
        public IList<OffSiteWorkflowActionSubTaskProfile> WorkflowActionSubTaskProfiles { get; set; }

        [CollectionForeignKey(nameof(OffSiteWorkflowActionSubTaskCapability.Workflow))]
        public IList<OffSiteWorkflowActionSubTaskCapability> WorkflowActionSubTaskCapabilities { get; set; }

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

		/// <summary>
		/// Nothing in this class sets or compares the two timestamps; keeping them current is left
		/// to the code that saves or synchronizes rows.
		/// </summary>
		[DataMember]
		[SystemField]
		public DateTimeOffset LocalTimeStamp { get; set; }

		[DataMember]
		[SystemField]
		public DateTimeOffset ServerTimeStamp { get; set; }
	}
}
