/*
 * Builds a QueryDefinitionHolder, which pairs an entity policy of included members with an
 * OrmTypeInfoMapping whose RestrictedFields lists the columns a query selects. Fields are gathered
 * from the mapping containers, then from explicit properties, then from filters. Each property
 * newly included in the policy also contributes the fields of its matching foreign key.
 * Afterwards, fields flagged in excludeFromSelect are removed, primary keys of every included or
 * deferred type are appended, and the policy is marked as analyzed from the mapping. The policy is
 * cast to OrmTypeEntityPolicy near the end, so a preconfigured policy must be of that type.
 */
using System.Collections.Generic;
using galvotor.Library.ConfigItems;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Mapping;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Storage;
using galvotor.Storage.Sqlite;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using galvotor.Common.Profile;
using System.Linq;
using System.Reflection;
using galvotor.Library.Orm.Interfaces;
using galvotor.Library.Orm.CustomFields.Objects.Config;
using System;

namespace galvotor.Plugins.Base.Helpers
{
    /// <summary>
    /// Stateless helper; all state lives in the returned holder and the storage's type container.
    /// </summary>
    public static class QueryDefinitionHelper
    {
        public static QueryDefinitionHolder GetDefinitionHolderFromMappingContainer(IStorage storage, List<MappingContainer> mappingContainers, List<FilterConfigItem> filters, EntityPolicy preConfiguredPolicy = null, List<PropertyInfo> propertiesToInclude = null, Dictionary<string, bool> excludeFromSelect = null)
        {
            var queryDefinitionHolder = new QueryDefinitionHolder();
            // The mapping wraps the storage's ORM type container, which the lookups below also
            // register types into.
            queryDefinitionHolder.OrmTypeInfoMapping = new OrmTypeInfoMapping(storage.OrmTypeInfoContainer);
            queryDefinitionHolder.EntityPolicy = preConfiguredPolicy;
            // A caller-supplied policy is kept and extended in place; otherwise a fresh ORM policy
            // is created.
            if (queryDefinitionHolder.EntityPolicy == null)
            {
                queryDefinitionHolder.EntityPolicy = new OrmTypeEntityPolicy(storage.OrmTypeInfoContainer);
            }

            //Get All mappings from selects and include them
            if (mappingContainers != null)
            {
                ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields = mappingContainers.SelectMany(x => x.GetAllFields()).Distinct().ToList();


                // RestrictedFields starts as the distinct union of all fields of all containers,
                // then walks every mapping object they use.
                foreach (var mappingContainer in mappingContainers.SelectMany(x => x.UsedMappingObjects))
                {
                    // Only ORM type mapping objects that carry a property path are examined.
                    foreach (var sourceObject in mappingContainer.GetAllSourceMappingObjects().OfType<OrmTypeInfoMappingObject>().Where(x => x.PropertiesList != null))
                    {
                        for (int index = 0; index < sourceObject.PropertiesList.Count; index++)
                        {
                            var currentProperty = sourceObject.PropertiesList[index];
                            // A property adds its foreign key fields only when the policy does not
                            // already report it as included.
                            if (queryDefinitionHolder.EntityPolicy.IsIncluded(currentProperty) == false)
                            {
                                queryDefinitionHolder.EntityPolicy.Include(currentProperty);
                                var ormTypeInfo = storage.OrmTypeInfoContainer.TryGetAndRegisterOrmType(currentProperty.ReflectedType);
                                if (ormTypeInfo != null)
                                {
                                    // The foreign key is matched by navigation member name. Its
                                    // fields are selected so that the key columns behind the
                                    // navigation are present.
                                    var key = ormTypeInfo.ForeignKeys.Where(x => x.NavigationMember.Name == currentProperty.Name).FirstOrDefault();
                                    if (key != null)
                                    {
                                        ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.AddRange(key.Fields);
                                    }
                                }
                            }
                        }
                        // The rooted field is added at most once, and the list is created if still
                        // null.
                        if (sourceObject.RootedField != null)
                        {
                            if (((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields == null)
                            {
                                ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields = new List<IField>();
                            }
                            //This is just to prevent NullRef Exceptions. Should not happen anyway.

                            if (((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.Contains(sourceObject.RootedField) == false)
                            {
                                ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.Add(sourceObject.RootedField);
                            }
                        }
                    }
                }
            }

            // Each property is matched to an ORM field of its declaring type by property name.
            // Properties with no match, or whose type has no ORM info, are skipped.
            if (propertiesToInclude != null)
            {
                foreach (var c in propertiesToInclude)
                {
                    // ReflectedType is the type the PropertyInfo was obtained from, so inherited
                    // properties resolve against the derived type.
                    var ormType = storage.OrmTypeInfoContainer.TryGetAndRegisterOrmType(c.ReflectedType);
                    if (ormType != null)
                    {
                        var ormField = ormType.OrmFields.Where(x => x.GetProperty().Name == c.Name).FirstOrDefault();
                        if (((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields == null)
                        {
                            ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields = new List<IField>();
                        }

                        if (ormField != null && ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.Contains(ormField) == false)
                        {
                            ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.Add(ormField);
                        }
                    }
                }
            }

            //Get All Mappings from Filter and include them
            if (filters != null)
            {
                // Filter properties get the same foreign key handling as mapping containers. After
                // this loop, every ORM field of each type referenced by a filter property is
                // unioned into RestrictedFields.
                foreach (var filteritem in filters.Where(x => x.PropertiesList != null))
                {
                    for (int index = 0; index < filteritem.PropertiesList.Count; index++)
                    {
                        var currentProperty = filteritem.PropertiesList[index];
                        if (queryDefinitionHolder.EntityPolicy.IsIncluded(currentProperty) == false)
                        {
                            queryDefinitionHolder.EntityPolicy.Include(currentProperty);
                            var ormTypeInfo = storage.OrmTypeInfoContainer.TryGetAndRegisterOrmType(currentProperty.ReflectedType);
                            if (ormTypeInfo != null)
                            {
                                var key = ormTypeInfo.ForeignKeys.Where(x => x.NavigationMember.Name == currentProperty.Name).FirstOrDefault();
                                if (key != null)
                                {
                                    ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.AddRange(key.Fields);
                                }
                            }
                        }
                    }
                }

                ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields = ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.Union(filters.SelectMany(x => x.PropertiesList.SelectMany(z => storage.OrmTypeInfoContainer.TryGetAndRegisterOrmType(z.ReflectedType).OrmFields)).ToList()).ToList().Distinct().ToList();

                // For each filter-related field whose resolved type implements IIsExtension, the
                // extended-properties member is included in the policy.
                foreach (var field in filters.SelectMany(x => x.PropertiesList.SelectMany(z => storage.OrmTypeInfoContainer.TryGetAndRegisterOrmType(z.ReflectedType).OrmFields)))
                {
                    var propertyInfo = storage.OrmTypeInfoContainer.GetOrmTypeInfoByOrmTypeName(field.OrmTypeName);
                    // The database type takes precedence over the actual type when both are set.
                    var type = propertyInfo.DatabaseType ?? propertyInfo.ActualType;
                    if (typeof(IIsExtension).IsAssignableFrom(type))
                    {

                        // The property name is the type name minus its last four characters, so a
                        // type name of length n looks up its first n-4 characters.
                        var realProperty = type.GetProperty(type.Name.Substring(0, type.Name.Length - 4));
                        if (realProperty != null)
                        {
                            var extendedPropertiesInfo = realProperty.PropertyType.GetProperty(OrmConstants.OrmTypeExtendedPropertyName);
                            if (extendedPropertiesInfo != null)
                            {
                                queryDefinitionHolder.EntityPolicy.Include(extendedPropertiesInfo);
                            }
                        }
                    }
                }
            }        


            // Fields marked true in excludeFromSelect (by field name) are not selected; primary keys
            // are added back below.
            if (excludeFromSelect != null && ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields != null)
            {
                ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.RemoveAll(x => excludeFromSelect.TryGetValue(x.FieldName, out bool exclude) && exclude);
            }

            // Throws InvalidCastException when the policy is not an OrmTypeEntityPolicy.
            var ormPolicy = (OrmTypeEntityPolicy)queryDefinitionHolder.EntityPolicy;
            // Primary keys are appended after the exclusion step, so excludeFromSelect can never
            // drop them. AddRange does not check for duplicates, so keys already present can
            // appear twice.
            foreach (var t in ormPolicy?.GetAllIncludedReflectedTypes().Union(((OrmTypeEntityPolicy)queryDefinitionHolder.EntityPolicy)?.GetAllDeferredReflectedTypes()).Distinct())
            {
                var ormType = storage.OrmTypeInfoContainer
                    .TryGetAndRegisterOrmType(t);
                if (ormType?.PrimaryKey != null)
                {
                    ((OrmTypeInfoMapping)queryDefinitionHolder.OrmTypeInfoMapping).RestrictedFields.AddRange(ormType.PrimaryKey.Fields);
                }
            }

            ((OrmTypeEntityPolicy)queryDefinitionHolder.EntityPolicy).SetAnalyzedFromMapping();

            // The returned holder's mapping is always an OrmTypeInfoMapping, which the holder's
            // methods rely on.
            return queryDefinitionHolder;
        }
    }

    /// <summary>
    /// Carries the policy and mapping built by the helper; further fields can be added to the
    /// mapping through the two forwarding methods.
    /// </summary>
    public class QueryDefinitionHolder
    {
        private EntityPolicy _entityPolicy;
        private QueryMapping _baseOrmTypeMapping;
        public EntityPolicy EntityPolicy { get => _entityPolicy; set => _entityPolicy = value; }
        public QueryMapping OrmTypeInfoMapping { get => _baseOrmTypeMapping; set => _baseOrmTypeMapping = value; }
        /// <summary>
        /// Forwards a member expression such as x =&gt; x.Name to the mapping; throws
        /// InvalidCastException if the mapping is not an OrmTypeInfoMapping.
        /// </summary>
        public void AddPropertyToRestrictedFields<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            ((OrmTypeInfoMapping)OrmTypeInfoMapping).AddPropertyToRestrictedFields(expression);
        }
        /// <summary>
        /// Same forwarding, for a member already obtained through reflection.
        /// </summary>
        public void AddPropertyToRestrictedFields(MemberInfo item)
        {
            ((OrmTypeInfoMapping)OrmTypeInfoMapping).AddPropertyToRestrictedFields(item);
        }
    }
}
