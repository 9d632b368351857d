/*
 * Defines a persisted data-contract mapping record that links a source value expression to a
 * destination value expression and holds a list of processor expressions. Each instance gets a
 * fresh GUID string key. The ORM attributes tie SourceId, DestinationId and MappingProcessors to
 * OffSiteValueExpression rows.
 */
using System;

using System.Runtime.Serialization;
using System.Collections.Generic;
using galvotor.Common.Objects.Account;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.Interfaces;
using galvotor.OffSite.Objects.OffSite.Enums;

namespace galvotor.OffSite.Objects.OffSite.Mapping
{
    [DataContract]
    [Entity("OffSiteMapping", IsPersistent = true)]
    public class OffSiteMapping : IOfflineBaseChangeableSynchronizedTable
    {
        private bool _IsDeleted = default(bool);
        private bool _IsChanged;
        /// <summary>
        /// A new instance is keyed before it is ever saved, and the Id setter can overwrite the
        /// key.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();

        public OffSiteMapping()
        {
            // Starts empty rather than null, so processors can be added without a null check.
            this.MappingProcessors = new List<OffSiteValueExpression>();
        }

        [PrimaryKey(0)]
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

        [SystemField]
        [DataMember]
        public string ContractProductId { get; set; }

        [DataMember]
        [SystemField]
        public string ConfigItemContainerId { get; set; }

        [DataMember]
        [SystemField]
        public OffSiteMappingTypeEnum MappingType { get; set; }

        [DataMember]
        [SystemField]
        public string LinkedContractProductId { get; set; }

        [DataMember]
        [SystemField]
        public string LinkedConfigItemContainerId { get; set; }

        [SystemField]
        [DataMember]
        public string TechnicalName { get; set; }

        [SystemField]
        [DataMember]
        public OffSiteMappingTriggerEnum Trigger { get; set; }

        [DataMember]
        [SystemField]
        [ForeignKey("Source")]
        public string SourceId { get; set; }
        /// <summary>
        /// Has no DataMember, so only SourceId travels in the data contract. The ForeignKey
        /// attribute on SourceId names this property as its target.
        /// </summary>
        public OffSiteValueExpression Source { get; set; }

        [SystemField]
        [ForeignKey("Destination")]
        [DataMember]
        public string DestinationId { get; set; }
        /// <summary>
        /// Same arrangement as Source: only DestinationId is serialized.
        /// </summary>
        public OffSiteValueExpression Destination { get; set; }

        /// <summary>
        /// The rows are found through the Mapping property of OffSiteValueExpression, whose
        /// MappingId holds this record's Id.
        /// </summary>
        [CollectionForeignKey("Mapping")]
        [DataMember]
        public IList<OffSiteValueExpression> MappingProcessors { get; set; }

   

        [SystemField]
        [DataMember]
        public DateTimeOffset ServerTimeStamp { get; set; }

        [SystemField]
        [DataMember]
        public DateTimeOffset LocalTimeStamp { get; set; }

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
        /// Has neither DataMember nor SystemField, so it stays out of the data contract. It starts
        /// false on each new instance.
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
