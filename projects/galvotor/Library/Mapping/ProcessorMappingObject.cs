using galvotor.Library.Mapping.Processors;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A processor (ObjectType.TypeHolder is its class) with the mapping objects that give its
    /// parameters, in parameter order. Processor holds the instance once it has been created.
    /// </summary>
    public class ProcessorMappingObject : MappingObject
    {
        private List<MappingObjectContainer> parameters = new List<MappingObjectContainer>();

        public ProcessorMappingObject()
        {
        }

        public IProcessor Processor { get; set; }

        public List<MappingObjectContainer> Parameters
        {
            get => parameters;
            set => parameters = value ?? new List<MappingObjectContainer>();
        }

        public override IEnumerable<MappingObject> GetAllMappingObjects()
        {
            yield return this;
            foreach (var parameter in Parameters.Where(x => x?.MappingObject != null))
            {
                foreach (var mappingObject in parameter.MappingObject.GetAllMappingObjects())
                {
                    yield return mappingObject;
                }
            }
        }
    }
}
