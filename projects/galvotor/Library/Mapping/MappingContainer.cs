using galvotor.Library.Generics;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A named set of mappings from source objects to destination objects, with the relations
    /// (destination type from source type) they are valid for. Built in code (AddRelation,
    /// AddMapping, CreateProcessor, AddParameterToProcessor ...) or from stored records
    /// (AddMappingFromRecords); applied by MapperHelper.
    /// </summary>
    public class MappingContainer
    {
        private List<Mappings> mappings = new List<Mappings>();
        private readonly List<RelationShipsTypes> relationShipsTypes = new List<RelationShipsTypes>();
        private readonly List<TypeDescriptor> destinationTypes = new List<TypeDescriptor>();
        private readonly List<MappingContainer> additionalContainers = new List<MappingContainer>();

        public MappingContainer(MappingContainerContext mappingContainerContext, string name, MappingContainerTypeEnum mappingContainerType)
        {
            MappingContainerContext = mappingContainerContext ?? throw new ArgumentNullException(nameof(mappingContainerContext));
            Name = name;
            MappingContainerType = mappingContainerType;
        }

        public string Name { get; set; }

        public MappingContainerTypeEnum MappingContainerType { get; set; }

        public MappingContainerContext MappingContainerContext { get; }

        public string ConfigItemContainerId { get; set; }

        public string LinkedConfigItemContainerId { get; set; }

        public List<Mappings> Mappings
        {
            get => mappings;
            set => mappings = value ?? new List<Mappings>();
        }

        public List<RelationShipsTypes> RelationShipsTypes => relationShipsTypes;

        public List<TypeDescriptor> DestinationTypes => destinationTypes;

        /// <summary>
        /// Prefixes a value with the plugin code; set for containers created by a plugin.
        /// </summary>
        public ProcessorMappingObject PluginCodePrefixProcessor { get; set; }

        /// <summary>
        /// This container and the containers added to it.
        /// </summary>
        public IEnumerable<MappingContainer> UsedMappingObjects => new[] { this }.Concat(additionalContainers);

        public void AddDestinationType(Type destinationType)
        {
            var descriptor = MappingContainerContext.GetTypeDescriptor(destinationType);
            if (!destinationTypes.Contains(descriptor))
            {
                destinationTypes.Add(descriptor);
            }
        }

        /// <summary>
        /// Declares that objects of destinationType are built from objects of sourceType; a
        /// relation is added once.
        /// </summary>
        public void AddRelation(Type destinationType, Type sourceType)
        {
            var destination = MappingContainerContext.GetTypeDescriptor(destinationType);
            var source = MappingContainerContext.GetTypeDescriptor(sourceType);

            if (!relationShipsTypes.Any(x => x.Destination == destination && x.Source == source))
            {
                relationShipsTypes.Add(new RelationShipsTypes { Destination = destination, Source = source });
            }

            AddDestinationType(destinationType);
        }

        /// <summary>
        /// Maps the source property path to the destination property path.
        /// </summary>
        public Mappings AddMapping<TDestination, TSource>(Expression<Func<TDestination, object>> destination, Expression<Func<TSource, object>> source)
        {
            return AddMapping(CreateObjectMappingObject(typeof(TDestination), destination.Body), CreateObjectMappingObject(typeof(TSource), source.Body));
        }

        /// <summary>
        /// Maps the value of a mapping object (e.g. a processor) to the destination property path.
        /// </summary>
        public Mappings AddMapping<TDestination, TMappingObject>(Expression<Func<TDestination, object>> destination, TMappingObject source)
            where TMappingObject : MappingObject
        {
            return AddMapping(CreateObjectMappingObject(typeof(TDestination), destination.Body), source);
        }

        public Mappings AddMapping(MappingObject destination, MappingObject source, MappingTriggerEnum trigger = MappingTriggerEnum.Mapping)
        {
            var mapping = new Mappings
            {
                Destination = MappingContainerContext.RegisterMappingObject(destination),
                Source = MappingContainerContext.RegisterMappingObject(source),
                Trigger = trigger
            };
            mappings.Add(mapping);
            return mapping;
        }

        /// <summary>
        /// Adds a mapping read from the stored mapping records.
        /// </summary>
        public Mappings AddMappingFromRecords(string id, string configItemContainerId, MappingObjectContainer destination, MappingObjectContainer source, MappingTriggerEnum trigger, List<ProcessorMappingObject> processors)
        {
            var mapping = new Mappings
            {
                Id = id,
                ConfigItemContainerId = configItemContainerId,
                Destination = destination,
                Source = source,
                Trigger = trigger,
                Processors = processors
            };
            mappings.Add(mapping);

            if (destination?.MappingObject?.ObjectType?.TypeHolder != null)
            {
                AddDestinationType(destination.MappingObject.ObjectType.TypeHolder);
            }
            return mapping;
        }

        /// <summary>
        /// Relates the types and maps every writable property of the destination type from the
        /// readable source property of the same name and type, except the excluded names.
        /// </summary>
        public void AddAutoMap(Type destinationType, Type sourceType, IEnumerable<string> excludedPropertyNames)
        {
            AddRelation(destinationType, sourceType);

            var excluded = new HashSet<string>(excludedPropertyNames ?? Enumerable.Empty<string>());
            foreach (var destinationProperty in destinationType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.CanWrite && x.GetIndexParameters().Length == 0))
            {
                if (excluded.Contains(destinationProperty.Name))
                {
                    continue;
                }

                var sourceProperty = sourceType.GetProperty(destinationProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                if (sourceProperty == null || !sourceProperty.CanRead || sourceProperty.PropertyType != destinationProperty.PropertyType || !IsSimpleType(destinationProperty.PropertyType))
                {
                    continue;
                }

                AddMapping(CreateObjectMappingObject(destinationType, new List<PropertyInfo> { destinationProperty }),
                    CreateObjectMappingObject(sourceType, new List<PropertyInfo> { sourceProperty }));
            }
        }

        /// <summary>
        /// Relates T to itself and maps each of its simple properties onto itself.
        /// </summary>
        public void AddRelationSelfAndGeneratePropertyMapping<T>()
        {
            AddAutoMap(typeof(T), typeof(T), null);
        }

        public ProcessorMappingObject CreateProcessor(Type processorType)
        {
            var processor = new ProcessorMappingObject
            {
                ObjectType = MappingContainerContext.GetTypeDescriptor(processorType, ObjectTypeEnum.ProcessorType)
            };
            MappingContainerContext.RegisterMappingObject(processor);
            return processor;
        }

        /// <summary>
        /// Appends a parameter read from the property path of T; for ValueClass (t => t) the
        /// parameter is the value passed along the processor chain.
        /// </summary>
        public void AddParameterToProcessor<T>(ProcessorMappingObject processor, Expression<Func<T, object>> parameter)
        {
            AddParameterToProcessor(processor, CreateObjectMappingObject(typeof(T), parameter.Body));
        }

        public void AddParameterToProcessor(ProcessorMappingObject processor, MappingObject parameter)
        {
            processor.Parameters.Add(MappingContainerContext.RegisterMappingObject(parameter));
        }

        /// <summary>
        /// Takes over the relations, destination types and mappings of another container.
        /// </summary>
        public void Add(MappingContainer additionalContainer)
        {
            if (additionalContainer == null || additionalContainer == this || additionalContainers.Contains(additionalContainer))
            {
                return;
            }

            additionalContainers.Add(additionalContainer);

            foreach (var relation in additionalContainer.RelationShipsTypes)
            {
                AddRelation(relation.Destination.TypeHolder, relation.Source.TypeHolder);
            }
            foreach (var destination in additionalContainer.DestinationTypes)
            {
                AddDestinationType(destination.TypeHolder);
            }
            mappings.AddRange(additionalContainer.Mappings.Where(x => !mappings.Contains(x)));
        }

        /// <summary>
        /// The source objects of every mapping and of its processors, with what they use.
        /// </summary>
        public IEnumerable<MappingObject> GetAllSourceMappingObjects()
        {
            foreach (var mapping in mappings)
            {
                if (mapping.Source?.MappingObject != null)
                {
                    foreach (var mappingObject in mapping.Source.MappingObject.GetAllMappingObjects())
                    {
                        yield return mappingObject;
                    }
                }

                if (mapping.Processors != null)
                {
                    foreach (var processor in mapping.Processors.Where(x => x != null))
                    {
                        foreach (var mappingObject in processor.GetAllMappingObjects())
                        {
                            yield return mappingObject;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The ORM fields the mappings read.
        /// </summary>
        public IEnumerable<IField> GetAllFields()
        {
            return GetAllSourceMappingObjects().OfType<OrmTypeInfoMappingObject>().Select(x => x.RootedField)
                .Concat(mappings.SelectMany(x => x.SourceRootedFields))
                .Where(x => x != null)
                .Distinct();
        }

        private ObjectMappingObject CreateObjectMappingObject(Type rootType, Expression body)
        {
            return CreateObjectMappingObject(rootType, ReflectionHelper.GetMemberNameWithPath(body));
        }

        private ObjectMappingObject CreateObjectMappingObject(Type rootType, List<PropertyInfo> properties)
        {
            return CreateObjectMappingObject(rootType, string.Join(".", properties.Select(x => x.Name)));
        }

        private ObjectMappingObject CreateObjectMappingObject(Type rootType, string path)
        {
            var objectType = rootType == typeof(ValueClass)
                ? MappingContainerContext.GetTypeDescriptor(rootType, ObjectTypeEnum.UseValue)
                : MappingContainerContext.GetTypeDescriptor(rootType);

            return new ObjectMappingObject
            {
                ObjectType = objectType,
                ObjectValue = path,
                PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(rootType, path)
            };
        }

        private static bool IsSimpleType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid) || type == typeof(TimeSpan);
        }
    }
}
