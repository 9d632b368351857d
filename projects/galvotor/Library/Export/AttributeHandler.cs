/*
 * Builds and caches, per type, an ordered list of export definitions for its public properties.
 * Each definition carries the property, an optional field name and length, and fresh copies of the
 * property's attributes, filled in from class-level attributes and registered defaults.
 * GetTypeHolder builds a type's definitions on its first request and stores them in
 * TypeHolderList. Every public method that takes a type argument goes through GetTypeHolder, so
 * the exclusion and ordering methods change the cached definitions that later callers receive.
 * Registered defaults are read only while a type is first built, so they must be registered before
 * that type is first requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Attributes;
using galvotor.Library.Attributes.Ordering;
using galvotor.Library.Attributes.Interfaces;
using galvotor.Library.Attributes.Support;
using galvotor.Library.Attributes.Containers;
using System.Reflection;
using System.Linq.Expressions;
using galvotor.Library.Generics;
using galvotor.Library.Reflection;
using galvotor.Library.Extensions;
using System.Collections.Concurrent;

namespace galvotor.Library.Export
{
    public partial class AttributeHandler
    {
        /// <summary>
        /// Cache of built results, searched linearly by exact type; this class only ever appends to
        /// it.
        /// </summary>
        List<TypeHolder> _TypeHolderList = new List<TypeHolder>();
        /// <summary>
        /// Default attribute instances merged into every property attribute of the same exact type;
        /// RegisterAttributeDefaultSetting keeps at most one per runtime type.
        /// </summary>
        List<IAttribute> _GeneralAttributeOperationSettings = new List<IAttribute>();
        public AttributeHandler()
        {
        }

        /// <summary>
        /// Assigning a new list discards every cached build, so the next request rebuilds from
        /// reflection.
        /// </summary>
        public List<TypeHolder> TypeHolderList { get => _TypeHolderList; set => _TypeHolderList = value; }
        /// <summary>
        /// Replacing the defaults affects only types built afterwards.
        /// </summary>
        public List<IAttribute> GeneralAttributeOperationSettings { get => _GeneralAttributeOperationSettings; set => _GeneralAttributeOperationSettings = value; }

        public void RegisterAttributeDefaultSetting(IAttribute attribute)
        {
            // A null attribute is ignored silently.
            if (attribute != null)
            {
                // Matching is on exact runtime type, so a subclass of a registered attribute gets
                // its own slot.
                var result = _GeneralAttributeOperationSettings.Where(p => p.GetType() == attribute.GetType()).FirstOrDefault();
                if (result != null)
                {
                    // Replacing in place keeps the earlier registration's position in the list.
                    var index = _GeneralAttributeOperationSettings.IndexOf(result);
                    GeneralAttributeOperationSettings[index] = attribute;
                }
                else
                {
                    _GeneralAttributeOperationSettings.Add(attribute);
                }
            }
        }

        /// <summary>
        /// Inherited attributes are included, and the filter also accepts subclasses of
        /// attributeType; the result is ascending by Order, e.g. Orders 3, 1, 2 come back as 1, 2,
        /// 3.
        /// </summary>
        public List<IAttribute> GetIAttributeOfTypeOnType(Type sourceType, Type attributeType)
        {
            List<IAttribute> attributeList = new List<IAttribute>();

            foreach (IAttribute attr in sourceType.GetCustomAttributes(true).OfType<IAttribute>().OrderBy(it => it.Order))
            {
                if (attributeType.IsAssignableFrom(attr.GetType()))
                {
                    attributeList.Add(attr);
                }
            }

            return attributeList;
        }

        /// <summary>
        /// The list is resolved from typeof(T) through the cache, not from source, and the cached
        /// list itself is returned.
        /// </summary>
        public List<AttributeOperationsDefinition> GetAttributeOperationsDefinition<T>(T source)
        {
            return GetTypeHolder<T>().AttributeOperations;
        }

        private TypeHolder GetTypeHolder<T>()
        {
            Type type = typeof(T);
            // avoid multiple computation
            TypeHolder typeHolder = TypeHolderList.Where(p => p.TypeClass == type).FirstOrDefault();
            // Building happens only on a cache miss; later calls get the same holder, including
            // any exclusions or reordering applied since.
            if (typeHolder == null)
            {
                // Class-level attributes, kept so they can be merged into property attributes of
                // the same exact type.
                List<IAttribute> attrData = new List<IAttribute>();

                // all attributes attached to main class
                foreach (IAttribute attr in type.GetCustomAttributes(true).OfType<IAttribute>().OrderBy(it => it.Order))
                {
                    if (typeof(IAttribute).IsAssignableFrom(attr.GetType()))
                    {
                        attrData.Add(attr);
                    }
                }

                typeHolder = new TypeHolder();

                {
                    // Sort PropertyInfoList by Attribute order x
                    List<PropertyOrderEntry> sortOrderContainerList = new List<PropertyOrderEntry>();
                    // Properties enter in metadata-token order, and the token is also stored in
                    // each entry.
                    foreach (PropertyInfo prop in type.GetProperties().OrderBy(it => it.MetadataToken))
                    {
                        PropertyOrderEntry sortOrderContainer = new PropertyOrderEntry();
                        sortOrderContainer.Add(prop);
                        sortOrderContainer.Add(prop.MetadataToken);
                        foreach (OrderAttribute attr in prop.GetCustomAttributes(true).OfType<OrderAttribute>().OrderBy(it => it.Order))
                        {
                            sortOrderContainer.Add(new int?(attr.Order));
                        }
                        sortOrderContainerList.Add(sortOrderContainer);
                    }

                    // Both sorts are stable, so properties whose two keys tie stay in
                    // metadata-token order.
                    foreach (PropertyInfo prop in sortOrderContainerList.OrderBy(it => it.GetHighestOrderOrNull()).ThenBy(it => it.GetHighestOrder()).Select(it => it.GetField()))
                    {
                        bool addToList = true;
                        AttributeOperationsDefinition AttributeOperationDefinition = new AttributeOperationsDefinition();

                        AttributeOperationDefinition.Field = prop;

                        // Attributes are handled in ascending Order, and that order matters: a
                        // FieldLengthAttribute only affects length-supporting attributes that come
                        // after it.
                        foreach (IAttribute attr in prop.GetCustomAttributes(true).OfType<IAttribute>().OrderBy(it => it.Order))
                        {
                            if (typeof(IAttribute).IsAssignableFrom(attr.GetType()))
                            {
                                // is attribute which define a general exclusion
                                if (attr.GetType() == typeof(IsNotExportedAttribute))
                                {
                                    // if exported no
                                    addToList = false;
                                    // Exclusion skips the remaining attributes and drops the whole
                                    // definition; the check is on exact type, so subclasses do not
                                    // exclude.
                                    break;
                                }
                                else if (attr.GetType() == typeof(FieldNameAttribute))
                                {
                                    AttributeOperationDefinition.FieldName = ((FieldNameAttribute)attr).Value;
                                }
                                else if (attr.GetType() == typeof(FieldLengthAttribute))
                                {
                                    AttributeOperationDefinition.FieldLength = ((FieldLengthAttribute)attr).Value;
                                }

                                else
                                {
                                    // is right attribute
                                    IAttribute attrNew = (IAttribute)Activator.CreateInstance(attr.GetType(), attr.Order);

                                    // copy data from last assembly
                                    CopyToAttribute(attr, attrNew);

                                    // attrNew was created through a constructor taking the Order
                                    // value, so each attribute type reaching that branch needs
                                    // one. The IAttribute overload of CopyToAttribute then copied
                                    // into it every usable property of the reflected attribute
                                    // with a matching name.
                                    IAttribute attrSource;

                                    // aggregate set fields
                                    attrSource = attrData.
                                        Where(p => p.GetType() == attrNew.GetType()).
                                        FirstOrDefault();
                                    // The BaseAttribute overload writes into its first argument,
                                    // so the clone gets every property named in the class-level
                                    // attribute's UpdateProperty but not in its own. Both casts
                                    // throw InvalidCastException if either attribute is not a
                                    // BaseAttribute.
                                    if (attrSource != null)
                                    {
                                        CopyToAttribute((BaseAttribute)attrNew, (BaseAttribute)attrSource);
                                    }

                                    // aggregate default fields
                                    attrSource = GeneralAttributeOperationSettings.
                                        Where(p => p.GetType() == attrNew.GetType()).
                                        FirstOrDefault();
                                    // Registered defaults are merged the same way, after the
                                    // class-level values.
                                    if (attrSource != null)
                                    {
                                        CopyToAttribute((BaseAttribute)attrNew, (BaseAttribute)attrSource);
                                    }

                                    if (typeof(ISupportsLengthAttributeProperty).IsAssignableFrom(attr.GetType()))
                                    {
                                        ISupportsLengthAttributeProperty hasLengthAttribute = (ISupportsLengthAttributeProperty)attr;
                                        // FieldLength is set only if a FieldLengthAttribute came
                                        // earlier in the Order sequence, and the cast from the
                                        // nullable cannot fail after this check.
                                        if (AttributeOperationDefinition.FieldLength != null)
                                        {
                                            {
                                                ((ISupportsLengthAttributeProperty)attrNew).Length = (int)AttributeOperationDefinition.FieldLength;
                                                // Pulls from the original property attribute any
                                                // UpdateProperty names that the clone's own list
                                                // lacks.
                                                CopyToAttribute((BaseAttribute)attrNew, (BaseAttribute)hasLengthAttribute);
                                            }
                                        }
                                    }
                                    AttributeOperationDefinition.Operations.Add(attrNew);
                                }
                            }
                        }

                        // Excluded properties leave no definition at all, so field lookups on the
                        // cached list will not find them.
                        if (addToList)
                        {
                            typeHolder.AttributeOperations.Add(AttributeOperationDefinition);
                        }
                    }

                    // The holder is cached only after a complete build; if any step throws,
                    // nothing is stored and the next call retries.
                    typeHolder.TypeClass = type;
                    TypeHolderList.Add(typeHolder);
                }
            }
            return typeHolder;
        }

        public void ExcludeField<T>(Expression<Func<T, object>> property)
        {
            // Removal is by property name on the cached list, so the field stays excluded for
            // every later call for T on this handler.
            PropertyInfo info = ReflectionHelper.PropertyInfoFromExpr(property);

            List<AttributeOperationsDefinition> cachedAttributeOperations = GetTypeHolder<T>().AttributeOperations;
            if (cachedAttributeOperations != null)
            {
                cachedAttributeOperations.RemoveAll(it => it.Field.Name == info.Name);
            }
        }

        public void ExcludeFields<T>(Predicate<AttributeOperationsDefinition> predicate)
        {
            // Like ExcludeField, this removes from the cached list permanently.
            List<AttributeOperationsDefinition> cachedAttributeOperations = GetTypeHolder<T>().AttributeOperations;
            if (cachedAttributeOperations != null)
            {
                cachedAttributeOperations.RemoveAll(predicate);
            }
        }

        public void SetFieldOrder<T>(Func<AttributeOperationsDefinition, object> keySelector)
        {
            TypeHolder typeHolder = GetTypeHolder<T>();
            // Assigns a new, stably sorted list whose keys must be mutually comparable; lists
            // obtained earlier from GetAttributeOperationsDefinition keep the old order.
            typeHolder.AttributeOperations = typeHolder.AttributeOperations.OrderBy(keySelector).ToList();
        }

        /// <summary>
        /// Values flow from destinationAttribute into sourceAttribute for each name in
        /// destinationAttribute.UpdateProperty that is absent from sourceAttribute.UpdateProperty,
        /// e.g. lists {A, B} against {B} copy only A.
        /// </summary>
        private void CopyToAttribute(BaseAttribute sourceAttribute, BaseAttribute destinationAttribute)
        {
            foreach (string propertyName in destinationAttribute.UpdateProperty)
            {
                if (!sourceAttribute.UpdateProperty.Contains(propertyName))
                {
                    // The property is looked up on destinationAttribute's type and set on
                    // sourceAttribute; every caller here passes two attributes of the same type.
                    PropertyInfo property = ReflectionHelper.GetPropertyInfoFromPropertyName(destinationAttribute.GetType(), propertyName);
                    property.SetValue(sourceAttribute, property.GetValue(destinationAttribute, null), null);
                }
            }
        }

        /// <summary>
        /// Copies each usable source property into the usable destination property with the same
        /// name; names found on only one side are skipped.
        /// </summary>
        private void CopyToAttribute(IAttribute sourceAttribute, IAttribute destinationAttribute)
        {
            var sourceProperties = CachedReflectionFunctions.GetProperties(sourceAttribute.GetType()).Where(it => it.IsUsable);
            var destinationProperties = CachedReflectionFunctions.GetProperties(destinationAttribute.GetType()).Where(it => it.IsUsable);
            // Reset for each source property before searching the destination for a match.
            bool hasUpdateProperty = false;
            foreach (var prop in sourceProperties)
            {
                hasUpdateProperty = false;
                foreach (var destProp in destinationProperties)
                {
                    if (destProp.Property.Name == prop.Property.Name)
                    {
                        hasUpdateProperty = true;
                        break;
                    }
                }
                // The value is read even when no destination property matches, and it is then
                // discarded.
                var val = prop.Property.GetValue(sourceAttribute, null);

                if (hasUpdateProperty == true)
                {
                    CachedReflectionFunctions.GetProperty(destinationAttribute.GetType(), prop.Property.Name).Property.SetValue(destinationAttribute, val, null);
                }
            }
        }

        private sealed partial class PropertyOrderEntry
        {
            /// <summary>
            /// Sort record for one property: the property, its metadata token and an OrderAttribute
            /// order, filled through Add and read by the sort keys used while building.
            /// </summary>
            PropertyInfo _Field;
            int _Position;
            int? _Order;
            public PropertyOrderEntry()
            {
            }
        }
    }
}
