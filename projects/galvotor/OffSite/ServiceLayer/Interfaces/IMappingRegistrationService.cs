using galvotor.Common.Objects.IoC;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.Library.Mapping;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.OffSite.ServiceLayer.Interfaces
{
    /// <summary>
    /// Mapping and configitem management registration
    /// </summary>
    public interface IMappingRegistrationService : IIoC
    {
        /// <summary>
        /// For analyze of Static - Singleton IMappingService
        /// </summary>
        List<ConfigItemContainerHolder> ConfigItemContainerHolders { get; }
        /// <summary>
        /// For WebService to use IoC aware method (MappingContainerFromContractProductId)
        /// </summary>
        List<MappingContainerUseDescriptor> MappingContainerUsages { get; }
        /// <summary>
        /// Are used in different contract scenarios ( x  types of action(s) case x document types created -i.e. create, remap, execute etc.. each may use different documents and document sources)
        /// </summary>
        List<RequestedDocumentTypeUseDescriptor> RequestedDocumentTypeUsages { get; }
        /// <summary>
        /// For serialization to backend
        /// </summary>
        MappingContainerContext MappingContainerContext { get; }
        /// <summary>
        /// Mapping dependencies
        /// </summary>
        List<ActionDependencyHolder> ActionDependencies { get; }
        /// <summary>
        /// For use in ActionExecution with different setup for each subTask
        /// </summary>
        List<ActionSubTaskHolder> ActionSubTasks { get; }
        /// <summary>
        /// For use in templating in web frontend. Invoked automatically during invokation of a plugin class property (registration framework, i.e. two clicks enough)
        /// </summary>
        List<TemplateDataHolder> TemplateDataHolders { get; }
        /// <summary>
        /// uses a sql query to create a local result. Not invoked unless remapping/abandon codemappings. DataQuery dependencies are not excluded in abondon code mapping.
        /// </summary>
        List<DataQueryContainerHolder> DataQueryContainerHolders { get; }
        /// <summary>
        /// Containers has codedefinitions which points to predefined definition attached to codelistattribute. Automatically picked by OffSite architecture (MappingFramework).
        /// </summary>
        Dictionary<Type, CodeListTypeDescriptorHolder> ListOfCodeListTables { get; }
        /// <summary>
        /// Template mapping for agency - system
        /// </summary>
        /// <param name="codeListType"></param>
        void AddCodeList(Type codeListType);
        /// <summary>
        /// Template mapping for agency - system within another (hierarchy - litt trick to control auto mapping) - singleton
        /// </summary>
        /// <param name="configItemContainerId"></param>
        /// <param name="managedListType"></param>
        void AddManagedList(string configItemContainerId, Type managedListType);
        /// <summary>
        /// Register a configitemcontainer for use setting up mappings
        /// </summary>
        /// <param name="contractProductId"></param>
        /// <param name="root"></param>
        void RegisterConfigItemContainer(string contractProductId, IPluginConfigItemContainer root);
        /// <summary>
        /// Get hierarchy (tree) from registered configitemcontainer
        /// </summary>
        IPluginConfigItemContainer GetConfigItemContainer(string contractProductId);

        /// <summary>
        /// Registers an actiontask as default empty, now that we have progmattically classified it as well. Uses ImportedMappedTableAttributes
        /// mapped with actiontype for adding specific import source (implicit codelist) as source file for mapping and validation. This filename is also mapped on import.
        /// Most of the data is for display in frontend.
        /// </summary>
        /// <param name="contractProductId"></param>
        /// <param name="actionType"></param>
        /// <param name="actionSubTaskId"></param>
        /// <param name="profileObjectTypes"></param>
        /// <param name="fileList"></param>
        /// <param name="hasHistory"></param>
        /// <param name="displayName"></param>
        void RegisterActionSubTask(string contractProductId, Type actionType, string actionSubTaskId, List<Type> profileObjectTypes, List<FileListWithType> fileList, bool hasHistory, ILocalizedString displayName);

        /// <summary>
        /// Holders for quick battery create all of one type inside a master container
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="contractProductId"></param>
        /// <param name="actionId"></param>
        /// <param name="data"></param>
        /// <param name="documentType"></param>
        /// <param name="propertyDescriptor"></param>
        /// <param name="sourceTypes"></param>
        void RegisterTemplateData<T>(string contractProductId, string actionId, IEnumerable<T> data, OffSiteDocumentTypeEnum documentType, string propertyDescriptor, params Type[]? sourceTypes);
        /// <summary>
        /// ContractProductId, Containername, MappingContainer
        /// </summary>
        List<MappingContainerHolder> MappingContainers { get; }

        /// <summary>
        /// Register
        /// </summary>
        /// <param name="contractProductId"></param>
        /// <param name="configItemContainerId"></param>
        /// <param name="name"></param>
        /// <param name="mappingContainer"></param>
        /// <param name="linkedContractProductId"></param>
        /// <param name="linkedConfigItemContainerId"></param>
        /// <param name="mappingType"></param>
        void RegisterMappingContainer(string contractProductId,
                                      string configItemContainerId,
                                      string name,
                                      MappingContainer mappingContainer,
                                      string linkedContractProductId,
                                      string linkedConfigItemContainerId,
                                      OffSiteMappingTypeEnum mappingType);
        /// <summary>
        /// Map containers to dynamic COmpiled context
        /// </summary>
        /// <param name="contractProductId"></param>
        /// <param name="configItemContainerId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        MappingContainer GetMappingContainer(string contractProductId, string configItemContainerId, string name);
        /// <summary>
        /// Serialization
        /// </summary>
        /// <param name="_container"></param>
        MappingContainer GetRootMappingContainer(MappingContainerHolder _container);
        /// <summary>
        /// Mapping container for developer
        /// </summary>
        /// <param name="contractProductId"></param>
        /// <param name="name"></param>
        MappingContainer GetRootMappingContainer(string contractProductId, string name);
        /// <summary>
        /// For serialization to disk. Called from mappingControllerExtension, after all potential codemapping is done
        /// </summary>
        void RemoveInvalidMappings();
        /// <summary>
        /// Internal use. May be used to retrieve mappings that are no longer valid and needs to be abandoned. Not the value, but the actual Mapping which points to it.
        /// </summary>
        IEnumerable<Mappings> InvalidMappings { get; }
        /// <summary>
        /// Unstructured mapping handling approach instead of WCF
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="contractProductId"></param>
        /// <param name="configItemContainerId"></param>
        /// <param name="lambdaToContainerProperty"></param>
        /// <returns></returns>
        MappingContainer GetMappingContainer<T>(string contractProductId, string configItemContainerId, Expression<Func<T, object>> lambdaToContainerProperty);
        /// <summary>
        /// To cleanup in db
        /// </summary>
        /// <returns></returns>
        IEnumerable<MappingContainer> GetAllMappingContainers();
        /// <summary>
        /// Clear containers
        /// </summary>
        void Clear();
        /// <summary>
        /// From plugins to sessions
        /// </summary>
        /// <param name="contextId"></param>
        /// <returns></returns>
        IPlugin GetPluginByPluginIdOrActionId(string contextId);
        /// <summary>
        /// For options in frontend ctx menu and enrichment filtering in process handlers.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IEnrichmentAction> GetEnrichmentActions();
        /// <summary>
        /// For variable filter configitems. Class is contracted. Automatic initialized for all contracts (descF1, descF2, descF3, descF4, decrF1, descrF2, descrF3, descrF4).
        /// </summary>
        List<FilterConfigItem> FilterConfigItems { get; set; }

    }
}
