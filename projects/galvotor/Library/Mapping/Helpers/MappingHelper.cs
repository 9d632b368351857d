using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Mapping.Helpers
{
    public static class MappingHelper
    {
        /// <summary>
        /// The processors of the given class (or derived from it) that the container's mappings
        /// use, as sources or as processing steps.
        /// </summary>
        public static List<ProcessorMappingObject> CollectProcessorsForType(MappingContainer mappingContainer, Type processorType)
        {
            if (mappingContainer == null)
            {
                return new List<ProcessorMappingObject>();
            }

            return mappingContainer.GetAllSourceMappingObjects()
                .OfType<ProcessorMappingObject>()
                .Where(x => x.ObjectType?.TypeHolder != null && processorType.IsAssignableFrom(x.ObjectType.TypeHolder))
                .Distinct()
                .ToList();
        }
    }
}
