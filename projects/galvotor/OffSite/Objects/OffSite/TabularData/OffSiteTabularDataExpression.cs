/*
 * Defines a stored, serializable node of an expression tree used by tabular data queries, and also
 * implements IOffSiteExpression. Nodes form a tree through ParentId and Parent. Children collects
 * every node whose Parent refers to this one. Each node carries an object type, an object id, a
 * value and an OrderNumber. The class stores OrderNumber but does not use it to sort Children.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.OffSite.Objects.OffSite.Mapping;
using System;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite.TabularData
{
    [Entity("OffSiteTabularDataExpression", IsPersistent = true)]
    [DataContract]
    public class OffSiteTabularDataExpression : IOfflineBaseChangeableSynchronizedTable, IOffSiteExpression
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

		[SystemField]
		[DataMember]
		public string ContractId { get; set; }

		/// <summary>
		/// TabularDataQueryId has no ForeignKey attribute and no navigation property, unlike
		/// ParentId. It is kept only as a plain id string.
		/// </summary>
		[SystemField]
		[DataMember]
		public string TabularDataQueryId { get; set; }

		[SystemField]
		[DataMember]
		public OffSiteObjectTypeEnum ObjectType { get; set; }

		[SystemField]
		[DataMember]
		public string ObjectId { get; set; }

		[SystemField]
		[DataMember]
		public string ObjectValue { get; set; }

		[SystemField]
		[DataMember]
		public int OrderNumber { get; set; }

		/// <summary>
		/// ParentId refers back to this same table. The tree's shape comes only from these stored
		/// ids, and nothing here checks what they point to.
		/// </summary>
		[DataMember]
		[SystemField]
		[ForeignKey(nameof(Parent))]
		public string ParentId { get; set; }

		public OffSiteTabularDataExpression Parent { get; set; }

		/// <summary>
		/// Children is not serialized. After deserialization, the tree has to be rebuilt from the
		/// ParentId values.
		/// </summary>
		[CollectionForeignKey(nameof(Parent))]
		public System.Collections.Generic.IList<OffSiteTabularDataExpression> Children { get; set; }

		[DataMember]
		[SystemField]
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
