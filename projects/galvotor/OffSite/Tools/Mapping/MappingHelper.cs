/*
 * Turns stored expression records into mapping objects held by a MappingContainerContext.
 * InitializeMappingContainerContext seeds the context with descriptors for ValueClass, QueryClass
 * and each Type held by a public field of SupportedTypes. GetMappingFromObjectDescription builds
 * one object per record according to its OffSiteObjectTypeEnum. It resolves types through the
 * private GetTypeDescriptor, which looks in the context by id before resolving a type name, and
 * recurses into a processor's child records found by ParentId in the flat expressions list. Every
 * built object, parameters included, is registered in the same context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Assemblies;
using galvotor.Library.Generics;
using galvotor.Library.Reflection;
using galvotor.Library.Mapping;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;

namespace galvotor.OffSite.Tools.Mapping
{
    /// <summary>
    /// Builds the mapping objects of a mapping context from the stored value expressions
    /// (OffSiteValueExpression and the other IOffSiteExpression records).
    /// </summary>
    public static class MappingHelper
    {
        /// <summary>
        /// Declares the descriptors every mapping context starts with: the value passed along a
        /// processor chain and the plain value types.
        /// </summary>
        public static void InitializeMappingContainerContext(MappingContainerContext mappingContainerContext)
        {
            mappingContainerContext.GetTypeDescriptor(typeof(ValueClass), ObjectTypeEnum.UseValue);
            mappingContainerContext.GetTypeDescriptor(typeof(QueryClass), ObjectTypeEnum.Query);

            // Each public field is read without an instance, and OfType keeps only values that are
            // a Type: a field holding typeof(int) yields a StandardType descriptor for int, while
            // a field holding a string is dropped.
            foreach (Type standardType in typeof(SupportedTypes).GetFields().Select(f => f.GetValue(null)).OfType<Type>())
            {
                mappingContainerContext.GetTypeDescriptor(standardType, ObjectTypeEnum.StandardType);
            }
        }

        /// <summary>
        /// The mapping object the expression describes, registered in the context under the
        /// expression's id; a processor takes the expressions below it (ParentId, in OrderNumber
        /// order) as its parameters. Null for a null expression.
        /// </summary>
        public static MappingObjectContainer GetMappingFromObjectDescription(IOffSiteExpression expression, MappingContainerContext mappingContainerContext, List<IOffSiteExpression> expressions)
        {
            if (expression == null)
            {
                return null;
            }

            MappingObject mappingObject;

            switch (expression.ObjectType)
            {
                case OffSiteObjectTypeEnum.Processor:
                    ProcessorMappingObject processor = new ProcessorMappingObject();
                    // The processor's type is taken from the context by id first; ProcessorType is
                    // the kind used only when the id has to be resolved as a type name.
                    processor.ObjectType = GetTypeDescriptor(expression.ObjectId, ObjectTypeEnum.ProcessorType, mappingContainerContext);
                    processor.ObjectValue = expression.ObjectValue;
                    // Children are all records in the flat list whose ParentId equals this Id, so
                    // the list must already hold every descendant. Sorting by OrderNumber fixes
                    // parameter positions: children with OrderNumber 2 and 1 become the parameters
                    // in the order 1, 2.
                    foreach (IOffSiteExpression parameter in expressions.Where(x => x.ParentId == expression.Id).OrderBy(x => x.OrderNumber))
                    {
                        processor.Parameters.Add(GetMappingFromObjectDescription(parameter, mappingContainerContext, expressions));
                    }
                    mappingObject = processor;
                    break;
                case OffSiteObjectTypeEnum.FixedValue:
                    mappingObject = new FixedValueMappingObject()
                    {
                        ObjectType = GetTypeDescriptor(expression.ObjectId, ObjectTypeEnum.StandardType, mappingContainerContext),
                        ObjectValue = expression.ObjectValue
                    };
                    break;
                case OffSiteObjectTypeEnum.Template:
                    // The template descriptor is created here rather than taken from the context,
                    // so its ObjectId need not name a loadable type.
                    mappingObject = new MappingObject()
                    {
                        ObjectType = new TypeDescriptor() { ObjectType = ObjectTypeEnum.Template, ObjectId = expression.ObjectId },
                        ObjectValue = expression.ObjectValue
                    };
                    break;
                // UseValue and Query records ignore ObjectId and take the descriptor seeded for
                // ValueClass or QueryClass.
                case OffSiteObjectTypeEnum.UseValue:
                    mappingObject = new ObjectMappingObject()
                    {
                        ObjectType = mappingContainerContext.GetTypeDescriptor(typeof(ValueClass), ObjectTypeEnum.UseValue),
                        ObjectValue = expression.ObjectValue
                    };
                    break;
                case OffSiteObjectTypeEnum.Query:
                    mappingObject = new ObjectMappingObject()
                    {
                        ObjectType = mappingContainerContext.GetTypeDescriptor(typeof(QueryClass), ObjectTypeEnum.Query),
                        ObjectValue = expression.ObjectValue
                    };
                    break;
                default:
                    // Every other object type lands here. The descriptor found may be of another
                    // kind than ObjectType when one was already registered under this id; an
                    // OrmTypeInfoType descriptor gets an OrmTypeInfoMappingObject carrying its
                    // TypeHolder.
                    TypeDescriptor objectType = GetTypeDescriptor(expression.ObjectId, ObjectTypeEnum.ObjectType, mappingContainerContext);
                    ObjectMappingObject objectMappingObject = objectType.ObjectType == ObjectTypeEnum.OrmTypeInfoType
                        ? new OrmTypeInfoMappingObject() { OrmTypeInfoType = objectType.TypeHolder }
                        : new ObjectMappingObject();
                    objectMappingObject.ObjectType = objectType;
                    objectMappingObject.ObjectValue = expression.ObjectValue;
                    // ObjectValue is read as a property path on the descriptor's type, and the
                    // resolved properties are stored with the object.
                    objectMappingObject.PropertiesList = CachedReflectionFunctions.GetPropertiesFromPath(objectType.TypeHolder, expression.ObjectValue);
                    mappingObject = objectMappingObject;
                    break;
            }

            // The recursion above has already registered a processor's parameters, so in the
            // context the children are registered before their parent.
            MappingObjectContainer mappingObjectContainer = mappingContainerContext.RegisterMappingObject(mappingObject);
            mappingObjectContainer.Id = expression.Id;
            return mappingObjectContainer;
        }

        /// <summary>
        /// The descriptor registered under the id, else the descriptor of the type the id names
        /// (a fully qualified type name, optionally after a "method:" prefix).
        /// </summary>
        private static TypeDescriptor GetTypeDescriptor(string objectId, ObjectTypeEnum objectType, MappingContainerContext mappingContainerContext)
        {
            // An exact ObjectId match wins over any type-name resolution, and the first matching
            // descriptor is taken; the objectType argument then has no effect.
            TypeDescriptor typeDescriptor = mappingContainerContext.ListOfTypeDescriptors.FirstOrDefault(x => x.ObjectId == objectId);
            if (typeDescriptor != null)
            {
                return typeDescriptor;
            }

            string typeName = objectId;
            // A prefix is stripped only when the text before the first colon parses as an integer:
            // "7:Ns.Type" becomes "Ns.Type", while "x:Ns.Type" and ":Ns.Type" (colon at index 0)
            // are resolved unchanged.
            int separator = objectId.IndexOf(':');
            if (separator > 0 && int.TryParse(objectId.Substring(0, separator), out int _))
            {
                typeName = objectId.Substring(separator + 1).Trim();
            }

            return mappingContainerContext.GetTypeDescriptor(AssemblyFunctions.GetTypeFromFullyQualifiedName(typeName), objectType);
        }
    }
}
