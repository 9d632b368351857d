/*
 * Defines a persisted value-expression node. It names an object by type, id and value, and it
 * links to a mapping through MappingId and to a contract product through ContractProductId.
 * Through ParentId it can nest under another expression, and it stores an integer OrderNumber. The
 * GUID key, timestamps and IsDeleted flag follow the same pattern as OffSiteMapping.
 */
using System;

using System.Runtime.Serialization;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Common.Objects.Account;
using System.Collections.Generic;

namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    [DataContract]
    [Entity("OffSiteValueExpression", IsPersistent = true)]
    public class OffSiteValueExpression : IOfflineBaseChangeableSynchronizedTable, IOffSiteExpression
    {
        private bool _IsDeleted = default(bool);
        private bool _IsChanged;
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteValueExpression()
        {
        }

        [SystemField]
        [DataMember]
        [PrimaryKey(0)]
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
        [ForeignKey("Mapping")]
        [SystemField]
        public string MappingId { get; set; }
        /// <summary>
        /// Not in the data contract, so MappingId alone carries the link to the mapping when
        /// serialized.
        /// </summary>
        public OffSiteMapping Mapping { get; set; }

        [SystemField]
        [ForeignKey("ContractProduct")]
        [DataMember]
        public string ContractProductId { get; set; }
        public OfflineContractProduct ContractProduct { get; set; }

        [DataMember]
        [SystemField]
        public OffSiteObjectTypeEnum ObjectType { get; set; }

        [DataMember]
        [SystemField]
        public string ObjectId { get; set; }   

        [SystemField]
        [DataMember]
        public string ObjectValue { get; set; }

        [DataMember]
        [SystemField]
        public Int32 OrderNumber { get; set; }

        [DataMember]
        [SystemField]
        [ForeignKey("Parent")]
        public string ParentId { get; set; }
        /// <summary>
        /// Parent and Children form a hierarchy within this table, where a node's ParentId holds
        /// its parent's Id.
        /// </summary>
        public OffSiteValueExpression Parent { get; set; }

        /// <summary>
        /// Has no DataMember and no initializer, so it is null until set and is never serialized.
        /// The hierarchy travels only as ParentId values.
        /// </summary>
        [CollectionForeignKey("Parent")]
        public IList<OffSiteValueExpression> Children { get; set; }

        

        

        [DataMember]
        [SystemField]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [DataMember]
        [SystemField]
        public DateTimeOffset LocalTimeStamp { get; set; }   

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
        /// Not serialized, and starts false for each new instance.
        /// </summary>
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
