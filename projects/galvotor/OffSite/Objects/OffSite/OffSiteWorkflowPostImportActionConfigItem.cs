/*
 * Defines a stored, serializable config item attached to a post-import action.
 * OffSiteWorkflowPostImportActionId is the foreign key, and OffSiteWorkflowPostImportAction is the
 * navigation property that the parent's OffSiteConfigItems collection names. Each item pairs a
 * PropertyName and a ConfigItemType with a string Content. The meaning of that content depends on
 * the type field and is not interpreted here.
 */
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite
{
    [Entity("OffSiteWorkflowPostImportActionConfigItem", IsPersistent = true)]
    [DataContract]
    public class OffSiteWorkflowPostImportActionConfigItem: IOfflineBaseChangeableSynchronizedTable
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

		[DataMember]
		[SystemField]
		public string PropertyName { get; set; }

		[DataMember]
		[SystemField]
		public ConfigItemTypeEnum ConfigItemType { get; set; }

		[DataMember]
		[SystemField]
		public string ContractId { get; set; }

		/// <summary>
		/// The navigation property has the same name as its class. nameof yields the same string
		/// either way, and here it refers to the property declared below.
		/// </summary>
		[SystemField]
		[DataMember]
		[ForeignKey(nameof(OffSiteWorkflowPostImportAction))]
		public string OffSiteWorkflowPostImportActionId { get; set; }

		public virtual OffSiteWorkflowPostImportAction OffSiteWorkflowPostImportAction { get; set; }

		/// <summary>
		/// Content is an opaque string. Any reading of it according to ConfigItemType happens
		/// outside this class.
		/// </summary>
		[SystemField]
		[DataMember]
		public string Content { get; set; }

		[SystemField]
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }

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
        /// As in the parent action, IsChanged has no serialization or SystemField attribute. It
        /// therefore lives only on one in-memory copy of the object and does not travel with the
        /// row.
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
