using System;
using System.Collections.Generic;
using System.Linq;

using galvotor.Common.ServiceLayer;
using galvotor.Library;
using galvotor.OffSite.ServiceLayer.Interfaces;

using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Mapping;

using System.IO;
using System.Reflection;

using galvotor.Common.Objects.CodeLists;
using galvotor.Common.Objects.ManagedLists;
using galvotor.Library.Assemblies;
using galvotor.Library.Generics;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.Orm.TypeInfo.TagTypes;
using galvotor.Library.Reflection;
using galvotor.Library.ConfigItems.Config.ConfigItems;

using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.Objects.OffSite.Mapping;

using galvotor.Library.BaseObjects;
using galvotor.Library.Orm.DataQuery;
using galvotor.Library.Wrappers;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginManager;

using galvotor.OffSite.Objects.Templates;


using galvotor.OffSite.Tools.Mapping;
using galvotor.OffSite.Tools.TabularData;
using galvotor.Storage;
using System.Collections;
using galvotor.OffSite.Objects.DbDataQuery;

using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.OffSite.TabularData;

using galvotor.Library.Mapping.Processors;
using galvotor.OffSite.Objects.Mapping;


using IQToolkit;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
    public static class EnvironmentHandler
    {
        internal static List<string> RegisteredTypeNames;
        static EnvironmentHandler()
        {
            RegisteredTypeNames = new List<string>();
        }

        internal static void RegisterEntityTypes(OrmTypeInfoContainer ormTypeInfoContainer, IEnumerable<Assembly> assl)
        {
            foreach (var type in assl.SelectMany(x => x.GetTypes()))
            {
                // Inherited EntityAttribute counts, so subclasses of an entity are registered as
                // well.
                if (Attribute.GetCustomAttribute(type, typeof(EntityAttribute), true) != null)
                {
                    ormTypeInfoContainer.ForceRegisterOrmType(type);
                }
            }
            // The join helper type is always registered, whatever the loaded assemblies contain.
            ormTypeInfoContainer.ForceRegisterOrmType(typeof(TempOffSiteJoin));
        }

        internal static void RegisterCodeListOrmTypes(OrmTypeInfoContainer ormTypeInfoContainer,
            IMappingRegistrationService mappingRegistrationService)
        {
            // Code list tables that have no object type descriptor are skipped.
            foreach (var type in mappingRegistrationService.ListOfCodeListTables.Values.Where(x => x.CodeListObjectTypeDescriptor != null))
            {
                ormTypeInfoContainer.TryGetAndRegisterOrmType(type.CodeListObjectTypeDescriptor.TypeHolder);
            }
        }
        internal static void RegisterMappingReferencedTypes(OrmTypeInfoContainer ormTypeInfoContainer,
            IMappingRegistrationService mappingRegistrationService)
        {
            // A missing service or container list is a no-op. Null containers, relations or ends
            // are skipped one at a time.
            if (mappingRegistrationService?.MappingContainers == null)
            {
                return;
            }

            // Types are collected first and registered afterwards. A type that appears in several
            // relations is offered more than once.
            var typeList = new List<Type>();
            foreach(var mappingContainer in mappingRegistrationService.MappingContainers)
            {
                if (mappingContainer?.MappingContainer?.RelationShipsTypes != null)
                {
                    foreach (var relationShipsType in mappingContainer.MappingContainer.RelationShipsTypes)
                    {
                        if (relationShipsType?.Destination?.TypeHolder != null)
                        {
                            typeList.Add(relationShipsType.Destination.TypeHolder);
                        }

                        if (relationShipsType?.Source?.TypeHolder != null)
                        {
                            typeList.Add(relationShipsType.Source.TypeHolder);
                        }
                    }
                }
            }

            foreach(var type in typeList)
            {
                ormTypeInfoContainer.TryGetAndRegisterOrmType(type);
            }
        }

        public static void LoadBaseEnvironment(OrmTypeInfoContainer ormTypeInfoContainer,
            IMappingRegistrationService mappingRegistrationService,
            List<OffSiteCustomTypeDefinition> customTypesConfig, List<OffSiteCustomFieldDefinition> customFieldsConfig,
            List<OffSiteCustomRelationDefinition> customRelationDefinitions,
            List<OffSiteDbDataQuery> dbDataQueries,
            List<OffSiteTabularDataQuery> tabularDataQueries,
            IStorage database)
        {
            // Custom assemblies must be loaded first. The descriptor pass below resolves
            // TypeHolder by ORM descriptor, and that lookup can only find types that are already
            // registered.
            LoadCompiledAssemblies(ormTypeInfoContainer, customTypesConfig, customFieldsConfig, customRelationDefinitions,
                RegisteredTypeNames, null, false, database);

            // This fills TypeHolder for descriptors that have none yet. Descriptors that already
            // have a TypeHolder keep it.
            LoadBaseEnvironment_RegisterDescriptors(ormTypeInfoContainer, mappingRegistrationService);

            // Query definitions are wired both before and after the registration loop. In the
            // second pass, containers that already have a QueryDefinition are initialized again
            // and are not replaced.
            AddEncryptionRelatedDatatypes(ormTypeInfoContainer, mappingRegistrationService, dbDataQueries, tabularDataQueries);
            // The registration order inside each container is kept as written. Mapping containers,
            // requested document types and template data are registered here, and template export
            // below reads them.
            foreach (var configItemContainer in mappingRegistrationService.ConfigItemContainerHolders)
            {
                configItemContainer.ConfigItemContainer.RegisterTemporaryTables();
                configItemContainer.ConfigItemContainer.RegisterCodeLists();
                configItemContainer.ConfigItemContainer.RegisterManagedLists();
                configItemContainer.ConfigItemContainer.RegisterMappingContainers();
                configItemContainer.ConfigItemContainer.RegisterRequestedDocumentTypes();
                configItemContainer.ConfigItemContainer.RegisterDependencies();
                configItemContainer.ConfigItemContainer.RegisterActionSubTasks();
                configItemContainer.ConfigItemContainer.RegisterTemplateDatas();
            }


            AddEncryptionRelatedDatatypes(ormTypeInfoContainer, mappingRegistrationService, dbDataQueries, tabularDataQueries);
            // Template mapping containers are built from stored records. This must happen before
            // the second descriptor pass, so that the type descriptors they create also get a
            // TypeHolder.
            ExportTemplateMappingContainers(mappingRegistrationService, database);
            // The second pass covers descriptors that were added by registration and template
            // export since the first pass.
            LoadBaseEnvironment_RegisterDescriptors(ormTypeInfoContainer, mappingRegistrationService);
            LoadBaseEnvironment_DeclareProcessorTypeDescriptors(mappingRegistrationService);
            LoadBaseEnvironment_RegisterCodeLists(mappingRegistrationService);
            // Each descriptor that has a type is classified and its mapping objects are resolved.
            // Plugin config containers are checked first so that they never take the ORM route.
            foreach (var dleo in mappingRegistrationService.MappingContainerContext.ListOfTypeDescriptors.Where(x => x.TypeHolder != null))
            {
                if (typeof(IPluginConfigItemContainer).IsAssignableFrom(dleo.TypeHolder))
                {
                    dleo.ObjectType = ObjectTypeEnum.ConfigItemContainerType;
                    ResolveMappingObjects(dleo, null, ormTypeInfoContainer, mappingRegistrationService);
                    continue;
                };

                // Managed list items keep their current ObjectType, and their mapping objects are
                // left unresolved.
                if (typeof(IManagedListItem).IsAssignableFrom(dleo.TypeHolder))
                {
                    continue;
                };

                var tyid = ormTypeInfoContainer.TryGetAndRegisterOrmType(dleo.TypeHolder);
                if (tyid != null)
                {
                    // Only a descriptor still at the plain ObjectType may be promoted to an ORM
                    // kind (or keep the kind an earlier load of the plugins gave it: the context
                    // keeps its descriptors). Any other value is treated as a programming error
                    // and stops initialization.
                    if (dleo.ObjectType != ObjectTypeEnum.ObjectType && dleo.ObjectType != ObjectTypeEnum.MappingOrmTypeInfoType)
                    {
                        throw new Exception(
                            "Some invalid programming have been detected in environment initialization code. Error desription: main reason seen here is that some wrong type type (variable) has been passed to functions in the background.");
                    }

                    dleo.ObjectType = ObjectTypeEnum.MappingOrmTypeInfoType;
                    ResolveMappingObjects(dleo, tyid, ormTypeInfoContainer,
                        mappingRegistrationService);
                    continue;
                }

                var tyi = ormTypeInfoContainer.TryGetAndRegisterOrmType(dleo.TypeHolder);
                if (tyi != null)
                {
                    if (dleo.ObjectType != ObjectTypeEnum.ObjectType)
                    {
                        throw new Exception(
                            "Some invalid programming have been detected in environment initialization code. Error desription: main reason seen here is that some wrong type type (variable) has been passed to functions in the background.");
                    }

                    dleo.ObjectType = ObjectTypeEnum.OrmTypeInfoType;
                    ResolveMappingObjects(dleo, tyi, ormTypeInfoContainer,
                        mappingRegistrationService);

                    continue;
                }

                // Types with no ORM info are resolved as their current kind with no OrmTypeInfo.
                ResolveMappingObjects(dleo, null, ormTypeInfoContainer, mappingRegistrationService);
            }
            // This step needs resolved mapping objects. It collects each mapping's source ORM type
            // and rooted fields from the source object and from every processor.
            foreach (var m in mappingRegistrationService.MappingContainers
                .SelectMany(x => x.Mappings))
            {
                LoadBaseEnvironment_InitializeMappingObject(m.Source.MappingObject, m);
                if (m.Processors != null)
                {
                    foreach (var p in m.Processors)
                    {
                        LoadBaseEnvironment_InitializeMappingObject(p, m);
                    }
                }
            }

            // Invalid mappings are pruned only after every mapping has been resolved and
            // initialized.
            mappingRegistrationService.RemoveInvalidMappings();
        }

        private static void LoadBaseEnvironment_RegisterDescriptors(OrmTypeInfoContainer ormTypeInfoContainer, IMappingRegistrationService mappingRegistrationService)
        {
            foreach (var descriptor in mappingRegistrationService.MappingContainerContext.ListOfTypeDescriptors)
                if (descriptor.TypeHolder == null)
                {
                    descriptor.TypeHolder =
                        ormTypeInfoContainer.GetTypeFromOrmTypeDescriptor(descriptor.ObjectId);
                }
        }

        private static void AddEncryptionRelatedDatatypes(OrmTypeInfoContainer ormTypeInfoContainer,
            IMappingRegistrationService mappingRegistrationService,
            List<OffSiteDbDataQuery> dbDataQueries,
            List<OffSiteTabularDataQuery> tabularDataQueries)
        {
            var ema = mappingRegistrationService.ConfigItemContainerHolders.Select(x => x.ConfigItemContainer)
              .OfType<IPluginConfigItemContainer>();

            foreach (var af in ema)
            {
                var props = af.GetType().GetProperties();

                foreach (var prop in props)
                {
                    if (typeof(IDataQueryContainerWithConnection).IsAssignableFrom(prop.PropertyType))
                    {
                        // Stored queries are matched to a property by config tree id and property
                        // name. When the property has no definition yet, a database query is
                        // preferred over a tabular one.
                        var dbDef = dbDataQueries.Where(x =>
                                x.OffSiteConfigTreeId == af.Id && prop.Name == x.PropertyName)
                            .ToList();
                        var tabDef = tabularDataQueries.Where(x =>
                                x.OffSiteConfigTreeId == af.Id && prop.Name == x.PropertyName)
                            .ToList();

                        // The property is read through reflection, so a container whose property
                        // is unset or of another runtime type is skipped.
                        var efc = (prop.GetValue(af, null) as IDataQueryContainerWithConnection);

                        if (efc != null && efc.QueryDefinition == null)
                        {
                            if (dbDef.Any())
                            {
                                efc.QueryDefinition = new DbDataQueryDefinition(efc.DataConnectionConfigItem,
                                    new DbDataQuery());
                            }
                            else if (tabDef.Any())
                            {
                                efc.QueryDefinition = new TabularDataQueryDefinition(efc.DataConnectionConfigItem);
                            }
                        }
                        if (efc?.QueryDefinition != null)
                        {
                            if (efc.QueryDefinition is DbDataQueryDefinition)
                            {
                                LoadBaseEnvironment_InitializeDataQueryContainer(
                                    (DbDataQueryDefinition)efc.QueryDefinition, ormTypeInfoContainer, dbDef);
                            }
                            else if (efc.QueryDefinition is TabularDataQueryDefinition)
                            {
                                ((TabularDataQueryDefinition)efc.QueryDefinition).TabularDataDefinition =
                                    TabularDataHelper.CreateTabularDataDefinition(
                                        mappingRegistrationService.MappingContainerContext, tabDef);
                            }
                        }
                    }
                }
            }
        }

        private static void LoadBaseEnvironment_InitializeDataQueryContainer(DbDataQueryDefinition dqcwc,
            OrmTypeInfoContainer ormTypeInfoContainer, List<OffSiteDbDataQuery> offSiteDbDataQueries)
        {
            foreach (var offSiteDbDataQuery in offSiteDbDataQueries)
            {
                // DataType is taken from the first record that has a non-empty type, and later
                // records never change it.
                if (dqcwc.DataType == null && !string.IsNullOrEmpty(offSiteDbDataQuery.DataType))
                    dqcwc.DataType = ormTypeInfoContainer.GetTypeFromOrmTypeDescriptor(offSiteDbDataQuery.DataType);

                // A later record of the same query kind replaces the earlier one. Kinds other than
                // override and merge are ignored.
                switch (offSiteDbDataQuery.DbDataQueryType)
                {
                    case DbDataQueryTypeEnum.Override:
                        dqcwc.Value.OverrideQuery = offSiteDbDataQuery;
                        break;
                    case DbDataQueryTypeEnum.Merge:
                        dqcwc.Value.MergeQuery = offSiteDbDataQuery;
                        break;
                }
            }
        }

        internal static void TagImportAndSourceFields(IList<IField> fieldsSrc, IList<IField> fieldsTarget, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            Type inTypeSourceTag = typeof(TagIsUsedAsSource);
            Type inImportTag = typeof(TagIsUsedInImport);
            Type isInternalSystemTag = typeof(TagIsInternalSystemField);
            Type attributeType = typeof(TagIsInternalSystemFieldAttribute);

            // Source fields are tagged as used in import, and target fields as used as a source.
            // The HasTag checks keep each tag on a field only once.
            foreach (var field in fieldsSrc)
            {
                if (field.HasTag(inImportTag))
                {
                    continue;
                }

                field.Tags.Add(inImportTag, null);
            }

            foreach (var field in fieldsTarget)
            {
                if (field.HasTag(inTypeSourceTag))
                {
                    continue;
                }

                field.Tags.Add(inTypeSourceTag, null);
            }

            // Every registered ORM field whose property carries the internal-system attribute,
            // including inherited ones, is tagged once.
            foreach (var ormTypeInfo in ormTypeInfoContainer.OrmTypeInfos)
            {
                var actualType = ormTypeInfo.ActualType;
                foreach (OrmField field in ormTypeInfo.OrmFields)
                {
                    var property = actualType.GetProperty(field.FieldName);

                    Attribute attribute = Attribute.GetCustomAttribute(property, attributeType, true);
                    if (attribute != null)
                    {
                        if (field.HasTag(isInternalSystemTag))
                        {
                            continue;
                        }

                        field.Tags.Add(isInternalSystemTag, null);
                    }
                }
            }
        }

        internal static void ProcessPluginConfigItems(IPluginManager pluginManager,
            IMappingRegistrationService mappingRegistrationService,
            OrmTypeInfoContainer ormTypeInfoContainer)
        {
            foreach (var plugin in pluginManager.Plugins)
            {
                // Only enabled plugins are processed.
                if (plugin.IsEnabled.Value)
                {
                    OverridePluginConfigEntry(plugin, mappingRegistrationService, ormTypeInfoContainer);
                }
            }
        }

        private static void OverridePluginConfigEntry(IConfigItemContainer configItemContainerProp,
            IMappingRegistrationService mappingRegistrationService,
            OrmTypeInfoContainer ormTypeInfoContainer)
        {
            // Ordering by MetadataToken walks properties in declaration order, so the filters are
            // registered in a stable order.
            var props = configItemContainerProp.GetType().GetProperties().OrderBy(p => p.MetadataToken);
            foreach (var prop in props)
            {
                // Children and Parent are skipped so the recursion never climbs back to a parent
                // or repeats a subtree through these links. Other container-typed properties and
                // lists are still walked.
                if (prop.Name != ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(x => x.Children).Name)
                {
                    if (prop.Name != ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(x => x.Parent).Name)
                    {
                        if (typeof(IConfigItemContainer).IsAssignableFrom(prop.PropertyType))
                        {
                            IConfigItemContainer cic = (IConfigItemContainer)prop.GetValue(configItemContainerProp, null);

                            if (cic == null)
                            {
                                continue;
                            }

                            OverridePluginConfigEntry(cic, mappingRegistrationService, ormTypeInfoContainer);
                            continue;
                        }
                        else if (prop.PropertyType.GetInterfaces().Any(x => x == typeof(System.Collections.IEnumerable)))
                        {
                            // Only lists whose generic argument is exactly IConfigItemContainer
                            // are walked. A list typed to a derived container is not.
                            if (prop.PropertyType.GetGenericArguments().Any(y => y == typeof(IConfigItemContainer)))
                            {
                                IList cicl = (IList)prop.GetValue(configItemContainerProp, null);
                                if (cicl == null)
                                {
                                    continue;
                                }

                                foreach (var o in cicl)
                                {
                                    if (o != null)
                                    {
                                        OverridePluginConfigEntry((IConfigItemContainer)o, mappingRegistrationService, ormTypeInfoContainer);
                                    }
                                }
                                continue;
                            }
                        }

                        if (typeof(IConfigItem).IsAssignableFrom(prop.PropertyType))
                        {
                            IConfigItem configItem = (IConfigItem)prop.GetValue(configItemContainerProp, null);

                            if (configItem != null)
                            {
                                // Only filter items are processed. Other config items are read and
                                // then ignored.
                                if (typeof(FilterConfigItem).IsAssignableFrom(prop.PropertyType))
                                {
                                    OverridePluginConfigEntryFilter((FilterConfigItem)configItem, mappingRegistrationService, ormTypeInfoContainer);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void OverridePluginConfigEntryFilter(FilterConfigItem filterConfigItem, IMappingRegistrationService mappingRegistrationService,
            OrmTypeInfoContainer ormTypeInfoContainer)
        {
            // A filter without a root type or without property paths is not registered at all.
            if (filterConfigItem == null || filterConfigItem.Value == null || filterConfigItem.RootOrmType == null ||
                filterConfigItem.Value.PropertyCollectionHolder == null ||
                !filterConfigItem.Value.PropertyCollectionHolder.Any()) return;

            OrmTypeInfo rootOrmTypeInfo = ormTypeInfoContainer.TryGetAndRegisterOrmType(filterConfigItem.RootOrmType);

            if (rootOrmTypeInfo != null)
            {
                foreach (PropertyDescriptorString pds in filterConfigItem.Value.PropertyCollectionHolder)
                {
                    OrmTypeInfo curOrmTypeInfo = rootOrmTypeInfo;

                    if (!string.IsNullOrEmpty(pds.PropertyNameDescriptor))
                    {
                        // Each dotted path is walked one segment at a time. For
                        // "Order.Customer.Name", "Order" and "Customer" add their PropertyInfo for
                        // navigation, and every segment that is an ORM field is added to
                        // RootedFields.
                        string[] parts = pds.PropertyNameDescriptor.Split('.');

                        for (int i = 0; i < parts.Length; i++)
                        {
                            string part = parts[i];
                            if (curOrmTypeInfo == null)
                            {
                                break;
                            }

                            OrmField ormField =
                                curOrmTypeInfo.OrmFields.Where(x => x.FieldName == part).FirstOrDefault();

                            if (ormField != null)
                            {
                                if (!filterConfigItem.RootedFields.Contains(ormField))
                                {
                                    filterConfigItem.RootedFields.Add(ormField);
                                }

                                // The PropertyInfo is recorded only for non-last ORM segments. The
                                // last ORM segment contributes just its field.
                                if (i < parts.Length - 1)
                                {
                                    PropertyInfo pi = curOrmTypeInfo.ActualType
                                        .GetProperties()
                                        .Where(x => x.Name == part)
                                        .FirstOrDefault();

                                    if (pi == null)
                                    {
                                        // When a property is not found, the rest of this path is
                                        // abandoned, and fields already collected stay in place.
                                        break;
                                    }
                                    else
                                    {
                                        if (!filterConfigItem.PropertiesList.Contains(pi))
                                        {
                                            filterConfigItem.PropertiesList.Add(pi);
                                        }
                                    }
                                }

                                // The walk continues into the field's own ORM type, which may be
                                // null for a leaf field.
                                curOrmTypeInfo = ormField.OrmTypeInfo;
                            }
                            else
                            {
                                // A segment that is not an ORM field falls back to a plain
                                // property. That property is recorded even when it is the last
                                // segment, and its type is registered so the walk can continue.
                                PropertyInfo pi = curOrmTypeInfo.ActualType
                                    .GetProperties()
                                    .Where(x => x.Name == part)
                                    .FirstOrDefault();

                                if (pi == null)
                                {
                                    break;
                                }

                                if (!filterConfigItem.PropertiesList.Contains(pi))
                                {
                                    filterConfigItem.PropertiesList.Add(pi);
                                }

                                curOrmTypeInfo = ormTypeInfoContainer.TryGetAndRegisterOrmType(pi.PropertyType);
                            }
                        }
                    }
                }

                // The filter is registered once its root type resolves, even if some paths stopped
                // early.
                mappingRegistrationService.FilterConfigItems.Add(filterConfigItem);
            }
        }

        internal static BaseLocalizableResultWrapper LoadCompiledAssemblies(OrmTypeInfoContainer ormTypeInfoContainer,
            List<OffSiteCustomTypeDefinition> customTypeDefinitions, List<OffSiteCustomFieldDefinition> customFieldDefinitions,
            List<OffSiteCustomRelationDefinition> customRelationDefinitions,
            List<string> listOfRegisteredTypes, string filenamePostfix, bool ignoreOverWrite,
            IStorage database
            )
        {
            BaseLocalizableResultWrapper rw = new BaseLocalizableResultWrapper();

            try
            {
                // An explicit postfix takes precedence. The container's CompilationId is used only
                // when no postfix is passed, and hyphens are then stripped so the value can be
                // used in a file name.
                string filenamePostfixExtended = filenamePostfix;
                if (string.IsNullOrEmpty(filenamePostfixExtended))
                {
                    filenamePostfixExtended = ormTypeInfoContainer.CompilationId;
                }

                filenamePostfixExtended = filenamePostfixExtended?.Replace("-", string.Empty);

                // The generated custom-type assembly is rebuilt unless exactly one file matching
                // "*<postfix>.dll" sits beside the executing assembly, and it is always rebuilt
                // when ignoreOverWrite is set. For example, a CompilationId of "1a2b-3c" becomes
                // the postfix "1a2b3c" and the pattern "*1a2b3c.dll".
                if (AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".dll").Length != 1 || ignoreOverWrite)
                {
                    rw = LoadCustomEnvironment(ormTypeInfoContainer, customTypeDefinitions, customFieldDefinitions, customRelationDefinitions,
                        listOfRegisteredTypes, filenamePostfixExtended, database);

                    if (!rw.IsSuccessful)
                    {
                        throw new Exception("Custom types generation failed: " + rw.GetErrorMessages().GetString("EnvironmentCustomTypes:LoadBaseEnvironment:ErrorMessage"));
                    }
                }

                // Export runs whether or not a build happened, so an assembly already on disk is
                // still loaded and registered.
                ExportCustomTypes(AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".dll"), ormTypeInfoContainer, ignoreOverWrite,
                    database);

#if ENTITYFRAMEWORK
                // This condition is the reverse of the one above. The Ef assembly is built only
                // when no single matching file exists and ignoreOverWrite is false, so an
                // overwrite run never rebuilds it here.
                if (AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".Ef.dll").Length != 1 && !ignoreOverWrite)
                {
                    rw = LoadEnvironmentFromFiles(ormTypeInfoContainer, listOfRegisteredTypes, filenamePostfixExtended);

                    if (!rw.IsSuccessful)
                    {
                        throw new Exception("Custom Ef types generation failed: " + rw.GetErrorMessages().GetString("EnvironmentCustomTypes:LoadBaseEnvironment:ErrorMessage"));
                    }
                }

                ExportCustomTypes(AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".Ef.dll"), ormTypeInfoContainer, ignoreOverWrite,
                    database);

                // This follows the same rule as the Ef step, but the assembly comes from the ORM
                // model builder under the ".Sqlite.dll" suffix.
                if (AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".Sqlite.dll").Length != 1 && !ignoreOverWrite)
                {
                    rw = LoadEnvironmentFromRecords(ormTypeInfoContainer, listOfRegisteredTypes, filenamePostfixExtended);

                    if (!rw.IsSuccessful)
                    {
                        throw new Exception("Custom Ef types generation failed: " + rw.GetErrorMessages().GetString("EnvironmentCustomTypes:LoadBaseEnvironment:ErrorMessage"));
                    }
                }

                ExportCustomTypes(AssemblyFunctions.GetExecutingAssemblyLocation().Directory.GetFiles("*" + filenamePostfixExtended + ".Sqlite.dll"), ormTypeInfoContainer, ignoreOverWrite,
                    database);
#endif
            }
            catch (Exception err)
            {
                // Every failure, including the generation failures thrown above, is rewrapped with
                // a fixed message, and the original exception is kept as the inner exception.
                throw new Exception(string.Format("CreateAndLoadNewAssemblies"), err);
            }




            // This returns the result of the last build step that ran, or a fresh wrapper when no
            // step ran.
            return rw;
        }

        private static void ExportCustomTypes(FileInfo[] fileInfoArray, OrmTypeInfoContainer ormTypeInfoContainer, bool ignoreOverWrite,
            IStorage database)
        {
            foreach (var fi in fileInfoArray)
            {
                // The path is lowercased before it is compared with Assembly.Location.
                var fn = fi.FullName.ToLower();
                Assembly asl = null;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // Reading Location can throw for some assemblies, such as dynamic ones. The
                    // exception is swallowed so the scan can go on to the rest of the domain.
                    try
                    {
                        if (assembly != null &&
                            assembly.GetType().Name != "InMemoryAssemblyBuilder" &&
                            assembly.Location == fn)
                        {
                            asl = assembly;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                // A file is loaded with LoadFrom only when no loaded assembly has its location, so
                // a second run does not load it twice.
                if (asl == null)
                {
                    Assembly asm = Assembly.LoadFrom(fi.FullName);
                    if (!AssemblyFunctions.CompiledAndLoadedAssemblies.ContainsKey(fi))
                    {
                        AssemblyFunctions.CompiledAndLoadedAssemblies.Add(fi, asm);
                    }

                    asl = asm;

                    foreach (Type type in asm.GetTypes())
                    {
                        string aqn = AssemblyFunctions.GetFullyQualifiedName(type);
                        // Type names are collected once each, and the shared list is passed back
                        // in to later compilations.
                        if (!RegisteredTypeNames.Contains(aqn))
                        {
                            RegisteredTypeNames.Add(aqn);
                        }
                    }
                }

                // When ignoreOverWrite is set, assemblies are loaded and their names recorded, but
                // none of their types are registered.
                if (!ignoreOverWrite)
                {
                    if (asl != null)
                    {
                        // The suffix decides the target. Ef types go to the database type
                        // registry, Sqlite types to the storage, and all others to the ORM
                        // container. The suffix checks run before the plain-assembly fallback.
                        if (fi.Name.ToLower().EndsWith(".Ef.dll".ToLower()))
                        {
                            foreach (var asltype
                                    in
                                    asl.GetTypes()
                            )
                            {
                                ormTypeInfoContainer.RegisterDatabaseTypes(asltype);
                            }
                        }
                        else if (fi.Name.ToLower().EndsWith(".Sqlite.dll".ToLower()))
                        {
                            foreach (var asltype in asl.GetTypes())
                            {
                                database.SetEntityDatabase(asltype);
                            }
                        }
                        else
                        {
                            foreach (var asltype in
                                    asl.GetTypes()
                            )
                            {
                                ormTypeInfoContainer.ForceRegisterOrmType(asltype);
                            }
                        }
                    }
                }
            }
        }

        internal static void InitializeMappingContext(IMappingRegistrationService mappingRegistrationService)
        {
            // Filter items are reset here, before plugin processing adds to the list again.
            mappingRegistrationService.FilterConfigItems = new List<FilterConfigItem>();

            MappingHelper.InitializeMappingContainerContext(mappingRegistrationService.MappingContainerContext);
        }

        private static void LoadBaseEnvironment_InitializeMappingObject(MappingObject mappingObjectDescriptor, Mappings mapping)
        {
            // Only ORM-typed objects and processors matter here. Any other kind adds nothing.
            switch (mappingObjectDescriptor.ObjectType.ObjectType)
            {
                case ObjectTypeEnum.MappingOrmTypeInfoType:
                    // The first ORM object seen fixes the mapping's source type. A later object of
                    // a different type throws instead of silently switching the type.
                    if (mapping.SourceOrmTypeInfoType == null)
                    {
                        mapping.SourceOrmTypeInfoType = ((OrmTypeInfoMappingObject)mappingObjectDescriptor).OrmTypeInfoType;
                    }
                    else
                    {
                        if (mapping.SourceOrmTypeInfoType != ((OrmTypeInfoMappingObject)mappingObjectDescriptor).OrmTypeInfoType)
                        {
                            throw new Exception($"WHOA, conflicting object believed to be already of type {mapping.SourceOrmTypeInfoType} is said to be in fact of type {((OrmTypeInfoMappingObject)mappingObjectDescriptor).OrmTypeInfoType}, vere is da code gone wrong?");
                        }
                    }

                    // Rooted fields are kept unique per mapping.
                    if (!mapping.SourceRootedFields.Contains(((OrmTypeInfoMappingObject)mappingObjectDescriptor).RootedField))
                    {
                        mapping.SourceRootedFields.Add(((OrmTypeInfoMappingObject)mappingObjectDescriptor).RootedField);
                    }
                    break;
                case ObjectTypeEnum.ProcessorType:
                    // Processor parameters are walked recursively, so ORM objects nested at any
                    // depth inside processors still add their rooted fields.
                    foreach (var processorParameter in ((ProcessorMappingObject)mappingObjectDescriptor).Parameters)
                    {
                        LoadBaseEnvironment_InitializeMappingObject(processorParameter.MappingObject, mapping);
                    }
                    break;
            }
        }

        internal static BaseLocalizableResultWrapper LoadCustomEnvironment(OrmTypeInfoContainer ormTypeInfoContainer,
            List<OffSiteCustomTypeDefinition> customTypeDefinitions,
            List<OffSiteCustomFieldDefinition> customFieldDefinitions,
            List<OffSiteCustomRelationDefinition> customRelationDefinitions,
            List<string> listOfRegisteredTypes, string filenamePostfix, IStorage database)
        {
            return CustomFieldCompiler.CompileAllDefinitions(customTypeDefinitions, customFieldDefinitions,
                customRelationDefinitions, ormTypeInfoContainer,
                listOfRegisteredTypes, filenamePostfix, database);
        }

#if ENTITYFRAMEWORK
        internal static BaseLocalizableResultWrapper LoadEnvironmentFromFiles(OrmTypeInfoContainer ormTypeInfoContainer, List<string> listOfRegisteredTypes, string filenamePostfix)
        {
            return FileEnvironmentLoader.Load(ormTypeInfoContainer, listOfRegisteredTypes,
                filenamePostfix);
        }

        internal static BaseLocalizableResultWrapper LoadEnvironmentFromRecords(OrmTypeInfoContainer ormTypeInfoContainer, List<string> listOfRegisteredTypes, string filenamePostfix)
        {
            return OrmSchemaBuilder.BuildOrmModel(ormTypeInfoContainer, listOfRegisteredTypes,
                filenamePostfix);
        }
#endif

        /// <summary>
        /// For each template, one mapping container is built per requested-document usage of that
        /// template's type. One more is built for each ancestor config container, and each is named
        /// "{ActionId}-{containerId}". For example, action "A7" on container "C3" whose parent is
        /// "C1" gives "A7-C3" and then "A7-C1".
        /// </summary>
        private static void ExportTemplateMappingContainers(IMappingRegistrationService mappingRegistrationService, IStorage database)
        {
            foreach (var templateDataHolder in mappingRegistrationService.TemplateDataHolders)
            {
                foreach (var requestedDocumentTypeUseDescriptor in mappingRegistrationService.RequestedDocumentTypeUsages.Where(x => x.SourceType ==
                    templateDataHolder.Type))
                {
                    // A session is opened per usage, and the records are read fully with ToList
                    // before any container is built.
                    IEntityProvider session = database.Session();

                    // Mappings are restricted to undeleted rows that link this template's contract
                    // product to the usage's contract product. The split by container happens
                    // later in PopulateMappingContainer.
                    var mppd = session.GetTable<OffSiteMapping>()
                        .Where(x => (x.IsDeleted == false) &&
                        x.LinkedContractProductId == templateDataHolder.ContractProductId &&
                        x.ContractProductId == requestedDocumentTypeUseDescriptor.ContractProductId)
                        .ToList();

                    var mcd = session.GetTable<OffSiteValueExpression>()
                        .Where(x => x.ContractProductId == requestedDocumentTypeUseDescriptor.ContractProductId)
                        .ToList();

                    MappingContainer mapping = mappingRegistrationService.MappingContainerContext.CreateMappingContainer($"{templateDataHolder.ActionId}-{requestedDocumentTypeUseDescriptor.ConfigItemContainerId}", MappingContainerTypeEnum.CommonOutput);

                    mapping.ConfigItemContainerId = requestedDocumentTypeUseDescriptor.ConfigItemContainerId;
                    mapping.LinkedConfigItemContainerId = templateDataHolder.ActionId;

                    mapping.AddRelation(typeof(TemplateSelectionObject), templateDataHolder.Type);

                    PopulateMappingContainer(mappingRegistrationService, mppd, mcd,
                        templateDataHolder, mapping);

                    mappingRegistrationService.RegisterMappingContainer(requestedDocumentTypeUseDescriptor.ContractProductId,
                        requestedDocumentTypeUseDescriptor.ConfigItemContainerId,
                        mapping.Name, mapping,
                        templateDataHolder.ContractProductId, templateDataHolder.ActionId, OffSiteMappingTypeEnum.Custom);

                    // The walk starts at the parent of the usage's own container, because that
                    // container already received its mapping above.
                    var cic = mappingRegistrationService.ConfigItemContainerHolders.Where(x =>
                            x.ConfigItemContainer.Id ==
                            requestedDocumentTypeUseDescriptor.ConfigItemContainerId)
                        .FirstOrDefault()
                        .ConfigItemContainer.Parent;

                    MappingContainer lastCreatedMc = mapping;
                    while (cic != null)
                    {
                        var mapping2 = mappingRegistrationService.MappingContainerContext.CreateMappingContainer($"{templateDataHolder.ActionId}-{cic.Id}", MappingContainerTypeEnum.CommonOutput);
                        mapping2.ConfigItemContainerId = cic.Id;
                        mapping2.LinkedConfigItemContainerId = templateDataHolder.ActionId;

                        mapping2.AddRelation(typeof(TemplateSelectionObject), templateDataHolder.Type);

                        PopulateMappingContainer(mappingRegistrationService, mppd, mcd,
                            templateDataHolder, mapping2);

                        mappingRegistrationService.RegisterMappingContainer(
                            requestedDocumentTypeUseDescriptor.ContractProductId,
                            mapping2.ConfigItemContainerId,
                            mapping2.Name,
                            mapping2,
                            templateDataHolder.ContractProductId,
                            templateDataHolder.ActionId,
                            OffSiteMappingTypeEnum.Custom);

                        cic = cic.Parent;
                        lastCreatedMc = mapping2;
                    }

                    // Only the first container, the one for the usage's own config container, is
                    // recorded in the usages list. Ancestor containers are registered but not
                    // recorded there.
                    if (lastCreatedMc != null)
                    {
                        AddOnlyUsedMappingContainerToDescriptorCollection(mappingRegistrationService, mapping,
                            requestedDocumentTypeUseDescriptor.ContractProductId,
                            templateDataHolder.ContractProductId,
                            templateDataHolder.ActionId,
                            OffSiteMappingTypeEnum.Custom);
                    }
                }
            }
        }

        private static void AddOnlyUsedMappingContainerToDescriptorCollection(IMappingRegistrationService mappingRegistrationService,
            MappingContainer mpc, string contractProductId, string linkedContractProductId, string linkedConfigItemContainerId, OffSiteMappingTypeEnum offSiteMappingTypeEnum)
        {
            // A usage is added only if no entry already has the same five keys, so repeated
            // template exports do not create duplicates.
            if (!mappingRegistrationService.MappingContainerUsages.Any(x =>
                    x.ConfigItemContainerId == mpc.ConfigItemContainerId &&
                    x.ContractProductId == contractProductId
                    && x.LinkedConfigItemContainerId == linkedConfigItemContainerId &&
                    x.LinkedContractProductId == linkedContractProductId
                    && x.MappingType == offSiteMappingTypeEnum))
            {
                MappingContainerUseDescriptor mcuPd = new MappingContainerUseDescriptor();
                mcuPd.ConfigItemContainerId = mpc.ConfigItemContainerId;
                mcuPd.ContractProductId = contractProductId;

                mcuPd.LinkedConfigItemContainerId = linkedConfigItemContainerId;
                mcuPd.LinkedContractProductId = linkedContractProductId;

                mcuPd.MappingType = offSiteMappingTypeEnum;
                mcuPd.Name = mpc.Name;

                mappingRegistrationService.MappingContainerUsages.Add(mcuPd);
            }
        }

        private static void PopulateMappingContainer(IMappingRegistrationService mappingRegistrationService,
            List<OffSiteMapping> mppd,
            List<OffSiteValueExpression> mcd,
            TemplateDataHolder templateDataHolder,
            MappingContainer mapping)
        {
            // Only records whose container and linked container both match this mapping container
            // are added to it. Ancestor containers therefore pick up only their own records.
            foreach (var mppdi in mppd.Where(x => !x.IsDeleted && x.ConfigItemContainerId == mapping.ConfigItemContainerId
                && x.LinkedConfigItemContainerId == mapping.LinkedConfigItemContainerId))
            {
                LoadBaseEnvironment_HandleOffSiteMappingConfig(mppdi, mapping, mcd);
            }
        }

        private static void LoadBaseEnvironment_HandleOffSiteMappingConfig(OffSiteMapping m, MappingContainer mc, List<OffSiteValueExpression> mcd)
        {
            List<ProcessorMappingObject> lpmo;

            List<IOffSiteExpression> objDesc = mcd.OfType<IOffSiteExpression>().ToList();

            // Source and destination are looked up by Id within the mapping's own contract
            // product. When no record matches, null is passed on.
            var smo = MappingHelper.GetMappingFromObjectDescription(mcd
                .Where(x => x.ContractProductId == m.ContractProductId && x.Id == m.SourceId).FirstOrDefault(),
                mc.MappingContainerContext, objDesc);

            var rmo = MappingHelper.GetMappingFromObjectDescription(mcd
                .Where(x => x.ContractProductId == m.ContractProductId && x.Id == m.DestinationId).FirstOrDefault(),
                mc.MappingContainerContext, objDesc);

            lpmo = new List<ProcessorMappingObject>();
            // Only top-level processors, those with an empty ParentId, are attached directly.
            // Nested ones are expected to arrive through their parent's description.
            foreach (var omcpd in mcd.Where(x => x.MappingId == m.Id && string.IsNullOrEmpty(x.ParentId)))
            {
                var pmo = MappingHelper.GetMappingFromObjectDescription(omcpd, mc.MappingContainerContext, objDesc)
                    .MappingObject as ProcessorMappingObject;

                lpmo.Add(pmo);
            }

            // An empty processor list becomes null, which matches the null check applied to
            // Processors during base initialization.
            if (!lpmo.Any())
            {
                lpmo = null;
            }

            var trigger = MappingConverter.Convert(m.Trigger);

            mc.AddMappingFromRecords(m.Id, m.ConfigItemContainerId, rmo, smo, trigger, lpmo);
        }

        private static void LoadBaseEnvironment_DeclareProcessorTypeDescriptors(IMappingRegistrationService mappingRegistrationService)
        {
            // Only concrete types in the assembly that declares IProcessor are declared.
            // Processors defined in other assemblies are not picked up here.
            Type tp = typeof(IProcessor);
            foreach (Type e in tp.Assembly.GetTypes())
            {
                if (e.IsAbstract)
                {
                    continue;
                }

                if (tp.IsAssignableFrom(e))
                {
                    mappingRegistrationService.MappingContainerContext.GetTypeDescriptor(e, ObjectTypeEnum.ProcessorType);
                }
            }
        }

        private static void LoadBaseEnvironment_RegisterCodeLists(IMappingRegistrationService mappingRegistrationService)
        {
            // Code lists are gathered the same way, from the namespace that declares ICodeList only:
            // everything is built into one assembly, so the namespace marks them.
            Type tp = typeof(ICodeList);
            foreach (Type e in tp.Assembly.GetTypes())
            {
                if (e.IsAbstract || e.Namespace != tp.Namespace)
                {
                    continue;
                }

                if (tp.IsAssignableFrom(e))
                {
                    mappingRegistrationService.AddCodeList(e);
                }
            }
        }

        /// <summary>
        /// This copies each readable property of T to the U property of the same name. Because U
        /// derives from T, every property of T has a counterpart, and properties that exist only on
        /// U keep their defaults.
        /// </summary>
        private static U CopyTo<U, T>(T input)
            where U : T, new()
        {
            U output = new U();

            bool noMatch;

            List<PropertyClass> targetPropertyValues = CachedReflectionFunctions.GetProperties(typeof(T));
            List<PropertyClass> destinationTypePropertyValues = CachedReflectionFunctions.GetProperties(typeof(U));

            noMatch = false;
            foreach (var sProp in targetPropertyValues)
            {
                noMatch = false;
                foreach (var tProp in destinationTypePropertyValues)
                {
                    if (tProp.Property.Name == sProp.Property.Name)
                    {
                        noMatch = true;
                        break;
                    }
                }

                // The value is read even when no target property is found.
                object val = sProp.Property.GetValue(input, null);

                if (noMatch)
                {
                    PropertyClass propertyClass = CachedReflectionFunctions.GetProperty(typeof(U), sProp.Property.Name);

                    propertyClass.Property.SetValue(output, val, null);
                }
            }

            return output;
        }

        internal static void ResolveMappingObjects(TypeDescriptor typeDescriptor,
            OrmTypeInfo ormTypeInfo, OrmTypeInfoContainer ormTypeInfoContainer, IMappingRegistrationService mappingRegistrationService)
        {
            // Every mapping object whose type is this descriptor is replaced in place by a copy of
            // the subclass that matches the descriptor's kind. A kind not listed below (processors,
            // code lists ...) keeps its mapping object.
            List<MappingObjectContainer> les = mappingRegistrationService.MappingContainerContext.ListOfMappingObjects
                .Where(x => x.MappingObject.ObjectType == typeDescriptor).ToList();

            int ia;
            for (ia = 0; ia < les.Count; ia++)
            {
                MappingObject mappingObject = null;

                if (typeDescriptor.ObjectType == ObjectTypeEnum.ObjectType ||
                    typeDescriptor.ObjectType == ObjectTypeEnum.ConfigItemContainerType)
                {
                    // Object and config-container kinds get a property chain resolved from
                    // ObjectValue against the described type.
                    mappingObject = CopyTo<ObjectMappingObject, MappingObject>(les[ia].MappingObject);
                    ((ObjectMappingObject)mappingObject).PropertiesList =
                        CachedReflectionFunctions.GetPropertiesFromPath(mappingObject.ObjectType.TypeHolder,
                            mappingObject.ObjectValue);
                }
                else if (typeDescriptor.ObjectType == ObjectTypeEnum.StandardType)
                {
                    mappingObject = CopyTo<FixedValueMappingObject, MappingObject>(les[ia].MappingObject);
                }
                else if (typeDescriptor.ObjectType == ObjectTypeEnum.Delegate)
                {
                    mappingObject = CopyTo<MappingObject, MappingObject>(les[ia].MappingObject);
                }
                else if (typeDescriptor.ObjectType == ObjectTypeEnum.OrmTypeInfoType ||
                         typeDescriptor.ObjectType == ObjectTypeEnum.MappingOrmTypeInfoType)
                {
                    // The ORM kinds take the actual type from ormTypeInfo. Callers pass a non-null
                    // OrmTypeInfo for these kinds.
                    mappingObject = CopyTo<OrmTypeInfoMappingObject, MappingObject>(les[ia].MappingObject);
                    ((OrmTypeInfoMappingObject)mappingObject).OrmTypeInfoType = ormTypeInfo.ActualType;

                    ExtendedTypeProvider ertp = new ExtendedTypeProvider(ormTypeInfo.OrmTypeInfoContainer);

                    ((OrmTypeInfoMappingObject)mappingObject).PropertiesList =
                        CachedReflectionFunctions.GetPropertiesFromPath(
                            ((OrmTypeInfoMappingObject)mappingObject).OrmTypeInfoType,
                            mappingObject.ObjectValue, ertp);

                    // The rooted field is the ORM field that matches the last property in the
                    // path. For a path "Customer.Name", that is the "Name" field of the type that
                    // declares Name, when that type has ORM info.
                    if (((OrmTypeInfoMappingObject)mappingObject).PropertiesList != null)
                    {
                        var ty = ormTypeInfoContainer.TryGetAndRegisterOrmType(((OrmTypeInfoMappingObject)mappingObject).PropertiesList.Last().ReflectedType);
                        if (ty != null)
                        {
                            var fd = ty.OrmFields.Where(x => x.FieldName == ((OrmTypeInfoMappingObject)mappingObject).PropertiesList.Last().Name).FirstOrDefault();

                            if (fd != null)
                            {
                                ((OrmTypeInfoMappingObject)mappingObject).RootedField = fd;
                            }
                        }
                    }
                }

                if (mappingObject != null)
                {
                    les[ia].MappingObject = mappingObject;
                }
            }
        }

        internal static void RegisterActionDependencies(IMappingRegistrationService mappingRegistrationService,
            List<OffSiteActionDependency> offSiteActionDependencies)
        {
            foreach (OffSiteActionDependency oad in offSiteActionDependencies)
            {
                // Each stored dependency becomes a holder marked as coming from the database.
                // Entries are appended, and duplicates are not checked.
                ActionDependencyHolder ad = new ActionDependencyHolder(
                    ActionDependencyHolder.SourceTypeEnum.Database);
                ad.ConfigItemContainerId = oad.ConfigItemContainerId;
                ad.DependsOnConfigItemContainerId = oad.DependsOnConfigItemContainerId;

                mappingRegistrationService.ActionDependencies.Add(ad);
            }
        }
    }
}
