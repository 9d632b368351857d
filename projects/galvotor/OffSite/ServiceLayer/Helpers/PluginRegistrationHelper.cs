/*
 * Registers a plugin's settings containers with the mapping registration service and rebuilds
 * their mappings from records held by the contract service. HandlePluginRegistration loads the
 * outbound mappings and value expressions once into lists and has the container register its
 * temporary tables. It then makes two recursive passes over the container tree. The first pass,
 * RegisterObjectTypeDescriptions, works on types: it creates type descriptors and instances and
 * registers every MappingContainer property. The second pass, HandlePluginRegistrationLifeCycle,
 * works on live instances, ensuring a mapping container exists for each stored mapping and letting
 * GenerateMapping fill it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Mapping;
using galvotor.Library.Reflection;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.Tools.Mapping;
using galvotor.Plugins.Base;

namespace galvotor.OffSite.ServiceLayer.Helpers
{
    public static class PluginRegistrationHelper
    {
        ///<summary>This method is the entry point for every plugin to register all
        /// its settings, object type descriptions and mappings and to receive
        /// already existing settings.</summary>
        /// <param name="configItemContainer">Instance of the settings
        /// container which is responsible for the plugins settigs.</param>
        /// <returns>The configItemContainer with settings from the
        /// database for this plugin.</returns>
        public static IPluginConfigItemContainer HandlePluginRegistration<T>(T configItemContainer,
            IMappingRegistrationService mappingRegistrationService,
            IAccountService accountService, IContractService contractService, String contractProductId)
            where T : IPluginConfigItemContainer
        {
            var configItemContainerType = configItemContainer.GetType();


            IQueryable<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMapping> offlineMapping = contractService.GetOfflineMapping(contractProductId);

            // Only outbound mappings are kept, and ToList runs the query once so the recursive
            // pass can filter in memory.
            var outboundMappings = offlineMapping.Where(m => m.MappingType == galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMappingTypeEnum.Outbound).ToList();

            var offlineValueDescriptions = contractService.GetOfflineValueExpressions(contractProductId);
            // Despite the variable name, all value expressions are kept; GenerateMapping picks
            // sources, destinations and processors out of them by id.
            List<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteValueExpression> outboundValueDescriptions = offlineValueDescriptions.ToList();

            //Executes the createTemporaryTableMethod in the configItemContainer 
            configItemContainer.RegisterTemporaryTables();

            // Register all object type descriptions for the given plugin
            RegisterObjectTypeDescriptions(
                configItemContainerType, mappingRegistrationService, contractProductId, accountService, contractService, configItemContainer);

            var container = (IPluginConfigItemContainer)configItemContainer;
            
            // Start to re-create the containers with the help of life cycle registration.
            return HandlePluginRegistrationLifeCycle(container, mappingRegistrationService, accountService, contractProductId, outboundMappings, outboundValueDescriptions);
        }

        private static IPluginConfigItemContainer HandlePluginRegistrationLifeCycle(IPluginConfigItemContainer container, IMappingRegistrationService mappingRegistrationService, IAccountService accountService, String contractProductId, List<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMapping> offlineMapping, List<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteValueExpression> offlineValueDescriptions)
        {
            // A null sub-container fails this pattern match, so it is returned unchanged without
            // any work.
            if (container is IPluginConfigItemContainer instance)
            {
                foreach (var instanceProperty in CachedReflectionFunctions.GetProperties(instance.GetType()))
                {
                    // Property names come from the interface through expressions. Leaving out
                    // Children and Parent means the walk follows only the container's own
                    // sub-container properties and never goes back up through Parent.
                    if (instanceProperty.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IList<IConfigItemContainer>>(
                            c => c.Children).Name)
                    {
                        if (instanceProperty.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IConfigItemContainer>(
                                c => c.Parent).Name)
                        {
                            if (typeof(IPluginConfigItemContainer).IsAssignableFrom(instanceProperty.Property.PropertyType))
                            {
                                HandlePluginRegistrationLifeCycle(
                                    (IPluginConfigItemContainer)instanceProperty.Property.GetValue(
                                    instance),
                                    mappingRegistrationService, accountService, contractProductId, offlineMapping, offlineValueDescriptions);
                            }
                            else if (instanceProperty.Property.PropertyType.GetInterfaces().Any(t => t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(IList<>))) &&
                                instanceProperty.Property.PropertyType.GetGenericArguments().Count() > 0)
                            {
                                // The property counts as a list when its type implements IList<>
                                // and has generic arguments; List<X> gives element type X, while
                                // an array has none and is skipped.
                                Type type = instanceProperty.Property.PropertyType.GetGenericArguments()[0];
                                if (typeof(IPluginConfigItemContainer).IsAssignableFrom(type))
                                {
                                    var innerValue = instanceProperty.Property.GetValue(
                                        instance);
                                    // An unset list is skipped; each element is visited
                                    // depth-first before this container's own mappings.
                                    if (innerValue != null)
                                    {
                                        foreach (IPluginConfigItemContainer configItemContainer in ((IEnumerable<IPluginConfigItemContainer>)innerValue))
                                        {
                                            HandlePluginRegistrationLifeCycle(configItemContainer,
                                                mappingRegistrationService, accountService, contractProductId, offlineMapping, offlineValueDescriptions);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // Mappings are handled after all sub-containers, so children get their mapping
                // containers before their parent does.
                IEnumerable<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMapping> instanceMapping = offlineMapping.Where(
                    m => m.ConfigItemContainerId == container.Id);
                foreach (galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMapping mapping in instanceMapping)
                {
                    // A holder matches on technical name, contract product id and container id
                    // together.
                    MappingContainerHolder mappingContainerHolder = mappingRegistrationService.MappingContainers.Where(
                        m =>
                        m.TechnicalName == mapping.TechnicalName
                            && m.ContractProductId == contractProductId
                            && m.ConfigItemContainerId == container.Id).FirstOrDefault();
                    // A missing holder, or one without a MappingContainer, gets a new container
                    // created as CreateFromRemote and registered under the mapping's own ids and
                    // links.
                    if (mappingContainerHolder == null || mappingContainerHolder.MappingContainer == null)
                    {
                        MappingContainer container1 = mappingRegistrationService.MappingContainerContext.CreateMappingContainer(
                            mapping.TechnicalName, MappingContainerTypeEnum.CreateFromRemote);
                        mappingRegistrationService.RegisterMappingContainer(mapping.ContractProductId,
                            mapping.ConfigItemContainerId, mapping.TechnicalName, container1,
                            mapping.LinkedContractProductId, mapping.LinkedConfigItemContainerId, mapping.MappingType);

                        // The lookup runs again to pick up the holder that the registration just
                        // added.
                        mappingContainerHolder = mappingRegistrationService.MappingContainers.Where(
                            m =>
                            m.TechnicalName == mapping.TechnicalName
                                && m.ContractProductId == contractProductId
                                && m.ConfigItemContainerId == container.Id).FirstOrDefault();
                    }

                    // The mapping is rebuilt into the holder's container whether that container
                    // existed before or was just created.
                    GenerateMapping(mapping, mappingContainerHolder.MappingContainer, offlineValueDescriptions);
                }
            }

            return container;
        }

        /// <summary>
        /// Builds one mapping from the value expressions. The main object is the description of
        /// the mapping's source, and the linked object the description of its destination.
        /// </summary>
        private static void GenerateMapping(galvotor.OffSite.Objects.OffSite.Mapping.OffSiteMapping offlineMapping,
            MappingContainer mappingContainer, List<galvotor.OffSite.Objects.OffSite.Mapping.OffSiteValueExpression> offlineValueDescriptions)
        {
            List<ProcessorMappingObject> processors = new List<ProcessorMappingObject>();
            List<galvotor.OffSite.Objects.OffSite.IOffSiteExpression> valueExpressions = offlineValueDescriptions.OfType<galvotor.OffSite.Objects.OffSite.IOffSiteExpression>().ToList();
            // All descriptions, viewed as IOffSiteExpression, are passed along so nested
            // references can be resolved. Source and destination are found by id, and
            // FirstOrDefault yields null when no description has that id.
            MappingObjectContainer mappingObj = MappingHelper.GetMappingFromObjectDescription(
                offlineValueDescriptions.Where(m => m.Id == offlineMapping.SourceId).FirstOrDefault(),
                mappingContainer.MappingContainerContext, valueExpressions);
            MappingObjectContainer linkedObj = MappingHelper.GetMappingFromObjectDescription(
                offlineValueDescriptions.Where(m => m.Id == offlineMapping.DestinationId).FirstOrDefault(),
                mappingContainer.MappingContainerContext, valueExpressions);

            
            // Every top-level description of the mapping (one without a parent) becomes a
            // processor. Descriptions whose mapping object is not a ProcessorMappingObject are
            // added as null.
            foreach (var processorDescription in
                offlineValueDescriptions.Where(m => m.MappingId == offlineMapping.Id && string.IsNullOrEmpty(m.ParentId)))
            {
                var processor =
                    MappingHelper.GetMappingFromObjectDescription(
                        processorDescription, mappingContainer.MappingContainerContext,
                        valueExpressions).MappingObject as ProcessorMappingObject;

                processors.Add(processor);
            }

            // When there are no top-level descriptions, AddMappingFromRecords receives null rather
            // than an empty list.
            if(processors.Count == 0)
            {
                processors = null;
            }

            // Converts the stored trigger into the form the mapping container takes.
            var trigger = galvotor.OffSite.Tools.Mapping.MappingConverter.Convert(offlineMapping.Trigger);

            // In this call the destination object comes before the source object.
            mappingContainer.AddMappingFromRecords(offlineMapping.Id,
                offlineMapping.ConfigItemContainerId, linkedObj,
                mappingObj, trigger, processors);
        }

        /// <summary>
        /// companyId receives the contract product id from HandlePluginRegistration and is passed
        /// on unchanged.
        /// </summary>
        private static void RegisterObjectTypeDescriptions(Type configItemContainerType,
            IMappingRegistrationService mappingRegistrationService,
            string companyId, IAccountService accountService,
            IContractService contractService,
            IConfigItemContainer parentConfigItemContainer = null)
        {
            // Types that are not plugin containers are ignored, which also ends the recursion for
            // them.
            if (typeof(IPluginConfigItemContainer).IsAssignableFrom(configItemContainerType))
            {
                // Asks the context for a DataRow type descriptor for this container type before
                // any instance is made.
                mappingRegistrationService.MappingContainerContext.GetTypeDescriptor(configItemContainerType,
                    ObjectTypeEnum.DataRow);

                // Activator.CreateInstance needs a public parameterless constructor and throws
                // otherwise.
                IConfigItemContainer configItemContainer = (IConfigItemContainer)Activator.CreateInstance(configItemContainerType);

                // A plugin reuses a parent that is itself a plugin of the same type; otherwise it
                // gets a fresh context with the contract and account services.
                if (configItemContainer is IPlugin plugin)
                {
                    // Example: the first call passes the registered plugin together with its own
                    // type, so that live instance replaces the fresh one and keeps its existing
                    // context.
                    if (parentConfigItemContainer != null && parentConfigItemContainer is IPlugin
                        && parentConfigItemContainer.GetType() == configItemContainerType)
                    {
                        configItemContainer = parentConfigItemContainer;
                    }
                    else
                    {
                        plugin.Context = new PluginContext
                        {
                            ContractService = contractService,
                            AccountService = accountService
                        };
                    }
                }
                else
                {
                    // A non-plugin container is attached to the parent only when it has no parent
                    // yet.
                    if (configItemContainer.Parent == null && parentConfigItemContainer != null)
                    {
                        configItemContainer.Parent = parentConfigItemContainer;
                    }
                }
                foreach (var property in CachedReflectionFunctions.GetProperties(configItemContainerType))
                {
                    if (property.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IList<IConfigItemContainer>>(
                            c => c.Children).Name)
                    {
                        if (property.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IConfigItemContainer>(
                                c => c.Parent).Name)
                        {

                            // Mapping containers are read from the chosen instance, which may be
                            // the reused parent, and are registered with no technical name.
                            if (typeof(MappingContainer).IsAssignableFrom(property.Property.PropertyType))
                            {
                                RegisterObjectTypeDescription(
                                    (MappingContainer)property.Property.GetValue(
                                    configItemContainer),
                                    null, mappingRegistrationService
                                    , companyId);
                            }
                            else if (typeof(IPluginConfigItemContainer).IsAssignableFrom(property.Property.PropertyType))
                            {
                                // The property's declared type is recursed with the current
                                // instance as parent, so nested containers are created from types
                                // rather than read from property values.
                                RegisterObjectTypeDescriptions(property.Property.PropertyType,
                                    mappingRegistrationService, companyId, accountService, contractService, configItemContainer);
                            }
                            else if (property.Property.PropertyType.GetInterfaces().Any(t => t.IsGenericType && t.GetGenericTypeDefinition().Equals(typeof(IList<>))) &&
                                property.Property.PropertyType.GetGenericArguments().Count() > 0)
                            {
                                Type type = property.Property.PropertyType.GetGenericArguments()[0];
                                // The bare interface is excluded because Activator cannot create
                                // an instance of an interface.
                                if (typeof(IPluginConfigItemContainer).IsAssignableFrom(type) && !type.Equals(typeof(IPluginConfigItemContainer)))
                                {
                                    RegisterObjectTypeDescriptions(type,
                                        mappingRegistrationService, companyId, accountService, contractService, configItemContainer);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compared with the argument order of the lifecycle call, technicalName fills the
        /// container id slot and the container's Name fills the technical name slot. There are no
        /// links, and the mapping type is the enum's zero value.
        /// </summary>
        private static void RegisterObjectTypeDescription(MappingContainer mappingContainer, string technicalName,
            IMappingRegistrationService mappingRegistrationService, string contractProductId)
        {
            mappingRegistrationService.RegisterMappingContainer(contractProductId, technicalName, mappingContainer.Name,
                mappingContainer, null, null, 0);
        }
    }
}
