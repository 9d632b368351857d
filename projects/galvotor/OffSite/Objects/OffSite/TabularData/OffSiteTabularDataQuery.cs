/*
 * Defines a stored, serializable tabular data query tied to a contract, a contract product and a
 * property. OffSiteConfigTreeId links it to an OffSiteConfigTree. The definition is kept as two
 * strings, DefinitionType and DefinitionContent, which this class stores without parsing.
 * Templates gathers the OffSiteTabularDataTemplate rows whose TabularDataQuery property points
 * here, and those templates nest further through their own ParentTemplate links.
 */
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace galvotor.OffSite.Objects.OffSite.TabularData
{
    [Entity("OffSiteTabularDataQuery", IsPersistent = true)]
    [DataContract]
    public class OffSiteTabularDataQuery : IOfflineBaseChangeableSynchronizedTable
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

		[SystemField]
		[DataMember]
		public string ContractProductId { get; set; }

		[SystemField]
		[DataMember]
		public string PropertyName { get; set; }

		[DataMember]
		[SystemField]
		public string PropertyPath { get; set; }

		[DataMember]
		[ForeignKey(nameof(OffSiteConfigTree))]
		[SystemField]
		public string OffSiteConfigTreeId { get; set; }

		public virtual OffSiteConfigTree OffSiteConfigTree { get; set; }

		/// <summary>
		/// DefinitionType and DefinitionContent are independent strings. Nothing here ties a
		/// content value to a type, so code reading the content must consult the type itself.
		/// </summary>
		[SystemField]
		[DataMember]
		public string DefinitionType { get; set; }

		[SystemField]
		[DataMember]
		public string DefinitionContent { get; set; }

		[SystemField]
		[DataMember]
		public DateTimeOffset ServerTimeStamp { get; set; }

		[SystemField]
		[DataMember]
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
        /// Templates is a List rather than an IList, unlike the workflow collections. It is not a
        /// DataMember, so it is null on a deserialized query until it is filled.
        /// </summary>
        [CollectionForeignKey(nameof(OffSiteTabularDataTemplate.TabularDataQuery))]
		public List<OffSiteTabularDataTemplate> Templates { get; set; }
	}
}
