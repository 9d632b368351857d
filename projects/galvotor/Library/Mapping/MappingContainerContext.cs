using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// The shared registry of a set of mapping containers: one TypeDescriptor per type (so
    /// descriptors can be compared by reference) and every mapping object the containers use.
    /// </summary>
    public class MappingContainerContext
    {
        private readonly List<TypeDescriptor> listOfTypeDescriptors = new List<TypeDescriptor>();
        private readonly List<MappingObjectContainer> listOfMappingObjects = new List<MappingObjectContainer>();

        public MappingContainerContext()
        {
        }

        public List<TypeDescriptor> ListOfTypeDescriptors => listOfTypeDescriptors;

        public List<MappingObjectContainer> ListOfMappingObjects => listOfMappingObjects;

        public MappingContainer CreateMappingContainer(string name, MappingContainerTypeEnum mappingContainerType)
        {
            return new MappingContainer(this, name, mappingContainerType);
        }

        /// <summary>
        /// The descriptor of the type; a config-item container type is a configuration, any other
        /// type a plain object.
        /// </summary>
        public TypeDescriptor GetTypeDescriptor(Type type)
        {
            return GetTypeDescriptor(type, typeof(IPluginConfigItemContainer).IsAssignableFrom(type) ? ObjectTypeEnum.Configuration : ObjectTypeEnum.ObjectType);
        }

        /// <summary>
        /// The registered descriptor of the type, created with the given kind on first use. A
        /// descriptor still of the plain object kind takes the more specific kind asked for.
        /// </summary>
        public TypeDescriptor GetTypeDescriptor(Type type, ObjectTypeEnum objectType)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            TypeDescriptor descriptor = listOfTypeDescriptors.FirstOrDefault(x => x.TypeHolder == type);
            if (descriptor == null)
            {
                descriptor = new TypeDescriptor
                {
                    ObjectType = objectType,
                    ObjectId = new TypeLoadKey(AssemblyFunctions.GetFullyQualifiedName(type)).ToString(),
                    TypeHolder = type
                };
                listOfTypeDescriptors.Add(descriptor);
            }
            else if (descriptor.ObjectType == ObjectTypeEnum.ObjectType && objectType != ObjectTypeEnum.ObjectType)
            {
                descriptor.ObjectType = objectType;
            }

            return descriptor;
        }

        /// <summary>
        /// Puts the mapping object into a holder registered here, so it can be resolved later.
        /// </summary>
        public MappingObjectContainer RegisterMappingObject(MappingObject mappingObject)
        {
            var container = new MappingObjectContainer(mappingObject);
            listOfMappingObjects.Add(container);
            return container;
        }
    }
}
