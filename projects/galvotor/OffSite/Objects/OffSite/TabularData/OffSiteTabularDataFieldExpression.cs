/*
 * Defines a stored, serializable link between a tabular data template and an expression node,
 * tagged with a Path string. TemplateId and TabularDataExpressionId are foreign keys, and each is
 * paired with a navigation property. The template's FieldExpressions collection gathers these rows
 * through the Template property.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite.TabularData
{
    [Entity("OffSiteTabularDataFieldExpression", IsPersistent = true)]
    [DataContract]
    public class OffSiteTabularDataFieldExpression : IOfflineBaseChangeableSynchronizedTable
    {
        private string _Id = Guid.NewGuid().ToString();
        [SystemField]
		[PrimaryKey]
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
		[ForeignKey(nameof(Template), 0)]
		[DataMember]
		public string TemplateId { get; set; }

		/// <summary>
		/// Template and TabularDataExpression are not DataMembers, so only their ids are serialized
		/// and the references are null on a received copy.
		/// </summary>
		public OffSiteTabularDataTemplate Template { get; set; }

		/// <summary>
		/// Path is stored as text, and its format is not checked here.
		/// </summary>
		[DataMember]
		[SystemField]
		public string Path { get; set; }

		[SystemField]
		[ForeignKey(nameof(TabularDataExpression), 0)]
		[DataMember]
		public string TabularDataExpressionId { get; set; }

		public OffSiteTabularDataExpression TabularDataExpression { get; set; }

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
	}
}
