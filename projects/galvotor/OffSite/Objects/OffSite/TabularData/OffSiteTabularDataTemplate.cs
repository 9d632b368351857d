/*
 * Defines a stored, serializable template node in a tabular data query. Each template belongs to
 * an OffSiteTabularDataQuery and may sit under a parent template, so a query's templates can nest.
 * A template holds a Path, start and end predicates that each reference an
 * OffSiteTabularDataExpression, and the field expressions that belong to it. Only the ids and
 * scalar values are DataMembers. The parent, the query, the predicates and the child collections
 * are navigation properties that serialization leaves out.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite.TabularData
{
    [Entity("OffSiteTabularDataTemplate", IsPersistent = true)]
    [DataContract]
    public class OffSiteTabularDataTemplate : IOfflineBaseChangeableSynchronizedTable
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
		[ForeignKey(nameof(TabularDataQuery), 0)]
		[DataMember]
		public string TabularDataQueryId { get; set; }

		public OffSiteTabularDataQuery TabularDataQuery { get; set; }

		/// <summary>
		/// ParentTemplateId points at another row of this same table. Templates below lists the
		/// rows that name this one as parent, so the two sides describe one tree.
		/// </summary>
		[DataMember]
		[ForeignKey(nameof(ParentTemplate), 0)]
		[SystemField]
		public string ParentTemplateId { get; set; }

		public OffSiteTabularDataTemplate ParentTemplate { get; set; }

		[SystemField]
		[DataMember]
		public string Path { get; set; }

		/// <summary>
		/// The start and end predicates both refer to the expression table. They may name the same
		/// row or different rows, since nothing here compares them.
		/// </summary>
		[SystemField]
		[DataMember]
		[ForeignKey(nameof(StartPredicateExpression), 0)]
		public string StartPredicateExpressionId { get; set; }

		public OffSiteTabularDataExpression StartPredicateExpression { get; set; }

		[DataMember]
		[ForeignKey(nameof(EndPredicateExpression), 0)]
		[SystemField]
		public string EndPredicateExpressionId { get; set; }

		public OffSiteTabularDataExpression EndPredicateExpression { get; set; }

		/// <summary>
		/// Templates holds only the templates whose ParentTemplate is this one. The query's
		/// Templates collection keys on TabularDataQuery instead, so that collection is not limited
		/// to top-level templates.
		/// </summary>
		[CollectionForeignKey(nameof(ParentTemplate))]
		public List<OffSiteTabularDataTemplate> Templates { get; set; }

		/// <summary>
		/// FieldExpressions is filled from OffSiteTabularDataFieldExpression rows whose Template
		/// property refers to this template.
		/// </summary>
		[CollectionForeignKey(nameof(OffSiteTabularDataFieldExpression.Template))]
		public List<OffSiteTabularDataFieldExpression> FieldExpressions { get; set; }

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
