/*
 * Defines a stored, serializable post-import action that belongs to a workflow. WorkflowId links
 * it to OffSiteWorkflow, whose OffSiteWorkflowPostImportActions collection names this type's
 * Workflow property as the back reference. Each action owns config item rows through
 * OffSiteConfigItems, and those rows point back through their OffSiteWorkflowPostImportAction
 * property. Ordinal is stored with the action, but the class itself applies no order.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("OffSiteWorkflowPostImportAction", IsPersistent = true)]
    [DataContract]
    public  class OffSiteWorkflowPostImportAction: IOfflineBaseChangeableSynchronizedTable
    {
        private string _Id = Guid.NewGuid().ToString();
        [PrimaryKey]
		[DataMember]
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
		public string ObjectName { get; set; }

		[DataMember]
		[SystemField]
		[ForeignKey(nameof(Workflow))]
		public string WorkflowId { get; set; }

		/// <summary>
		/// Workflow is declared virtual, as is OffSiteConfigItems, so a subclass may override how
		/// these references are supplied.
		/// </summary>
		public virtual OffSiteWorkflow Workflow { get; set; }

		[DataMember]
		[SystemField]
		public string ContractId { get; set; }

		/// <summary>
		/// Ordinal is stored as given; nothing here keeps ordinals unique or contiguous among a
		/// workflow's actions.
		/// </summary>
		[DataMember]
		[SystemField]
		public int Ordinal { get; set; }

		[DataMember]
		[SystemField]
		public DateTimeOffset ServerTimeStamp { get; set; }

        [CollectionForeignKey(nameof(OffSiteWorkflowPostImportActionConfigItem.OffSiteWorkflowPostImportAction))]
        public virtual List<OffSiteWorkflowPostImportActionConfigItem> OffSiteConfigItems { get; set; }

		[DataMember]
		[SystemField]
		public DateTimeOffset LocalTimeStamp { get; set; }

		private bool _IsDeleted;
		[SystemField]
		[DataMember]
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
        /// IsChanged has no DataMember or SystemField attribute, so DataContract serialization
        /// drops it and a received copy starts with it false.
        /// </summary>
        private bool _IsChanged;
        public bool IsChanged
        {
            get
            {
                return _IsChanged;
            }

            set
            {
                _IsChanged = value;
            }
        }
    }
}
