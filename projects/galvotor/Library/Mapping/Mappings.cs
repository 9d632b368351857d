using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// One mapping of a container: the value of Source (after the Processors, in order) is written
    /// to Destination when the mapping's Trigger runs.
    /// </summary>
    public class Mappings
    {
        private List<IField> sourceRootedFields = new List<IField>();

        public Mappings()
        {
        }

        public string Id { get; set; }

        public string ConfigItemContainerId { get; set; }

        public MappingObjectContainer Source { get; set; }

        public MappingObjectContainer Destination { get; set; }

        public MappingTriggerEnum Trigger { get; set; } = MappingTriggerEnum.Mapping;

        public MappingFlags MappingFlags { get; set; }

        /// <summary>
        /// Steps applied to the source value one after the other; null when there are none.
        /// </summary>
        public List<ProcessorMappingObject> Processors { get; set; }

        /// <summary>
        /// The ORM type the source values are read from; null when the mapping applies to any
        /// source.
        /// </summary>
        public Type SourceOrmTypeInfoType { get; set; }

        public List<IField> SourceRootedFields
        {
            get => sourceRootedFields;
            set => sourceRootedFields = value ?? new List<IField>();
        }

        /// <summary>
        /// The ids of the stored value expressions of source and destination.
        /// </summary>
        public string SourceId => Source?.Id;

        public string DestinationId => Destination?.Id;

        /// <summary>
        /// The full name of the type written to.
        /// </summary>
        public string DestinationTypeName => Destination?.MappingObject?.ObjectType?.TypeHolder?.FullName;

        public bool IsDeleted { get; set; }

        public bool IsActive => !IsDeleted;
    }
}
