using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language.Objects;
using galvotor.Library.Mapping;
using galvotor.Library.Reporting;
using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.DbDataQuery;
using galvotor.OffSite.Objects.Mapping;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.OffSite.ServiceLayer
{
    /// <summary>
    /// Service to register data for mapping.
    /// </summary>
    public class MappingRegistrationService : Common.ServiceLayer.Base.BaseService, IMappingRegistrationService, galvotor.Common.Objects.IoC.IIoC
    {
        private List<galvotor.Library.ConfigItems.Config.ConfigItems.FilterConfigItem> _filterConfigItems = null;
        /// <summary>
        /// Liste aller registrierten Configcontainer.
        /// </summary>
        private List<ConfigItemContainerHolder> _configItemContainerHolders = new List<ConfigItemContainerHolder>();

        /// <summary>
        /// Dictionary wobei die Keys die Typen von den CodeListen und die Values die Types des Codelisten enthalten.
        /// </summary>
        private Dictionary<Type, CodeListTypeDescriptorHolder> _listOfCodeListTables = new Dictionary<Type, CodeListTypeDescriptorHolder>();

        /// <summary>
        /// Dictionary wobei die Keys die ContractProductIds und die Values die Root-Configcontainer der Plugins sind.
        /// </summary>
        private Dictionary<string, IPluginConfigItemContainer> _contractProducts;


        /// <summary>
        /// Liste mit mappingcontainernamen und deren  Beschreibung
        /// </summary>
        private List<MappingContainerHolder> _mappingContainerHolders = new List<MappingContainerHolder>();

        /// <summary>
        /// Liste mit Namen von DataQueries
        /// </summary>
        private List<DataQueryContainerHolder> _dataQueryContainerHolders = new List<DataQueryContainerHolder>();

        private MappingContainerContext _mappingContainerContext;

        private List<MappingContainerUseDescriptor> _mappingContainerUsages = new List<MappingContainerUseDescriptor>();

        private List<RequestedDocumentTypeUseDescriptor> _requestedDocumentTypeUsages = new List<RequestedDocumentTypeUseDescriptor>();

        private List<ActionDependencyHolder> _actionDependencies = new List<ActionDependencyHolder>();

        private List<ActionSubTaskHolder> _actionSubTasks = new List<ActionSubTaskHolder>();

        private List<TemplateDataHolder> _templateDataHolders = new List<TemplateDataHolder>();

        /// <summary>
        /// Liste der Mappings, die nicht zu einem PropertyPfad im Destination mehr gehören. Sprich es wurden Umbaumaßnahmen getätigt.
        /// </summary>
        private List<Mappings> _invalidMappings = new List<Mappings>();

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        /// <param name="mappingContainerContext">Der Mappingcontainercontext des Hosts</param>
        public MappingRegistrationService(MappingContainerContext mappingContainerContext)
        {
            _mappingContainerContext = mappingContainerContext;
            _contractProducts = new Dictionary<string, IPluginConfigItemContainer>();
            // Replaces the list set by the field initialiser, so both start out empty.
            _mappingContainerHolders = new List<MappingContainerHolder>();
        }

        #region Implementation of IMappingRegistrationService
        
        /// <summary>
        /// Filter ConfigItems der Plugins.
        /// </summary>
        public List<galvotor.Library.ConfigItems.Config.ConfigItems.FilterConfigItem> FilterConfigItems
        {
            // Created on first access, so the getter never returns null unless null was set
            // through the setter.
            get => _filterConfigItems ?? (_filterConfigItems = new List<galvotor.Library.ConfigItems.Config.ConfigItems.FilterConfigItem>());
            set => _filterConfigItems = value;
        }

        /// <summary>
        /// Register all relevant Containers
        /// </summary>
        /// <param name="contractProductId">The contract product id of the actual plugin</param>
        /// <param name="root">The root of the plugin container.</param>
        public void RegisterConfigItemContainer(string contractProductId, IPluginConfigItemContainer root)
        {
            // Registering the same contract product id again replaces its root. The holder lists
            // are emptied below so that no containers from the earlier root are left behind.
            if (_contractProducts.ContainsKey(contractProductId))
            {
                _contractProducts[contractProductId] = root;
            }
            else
            {
                _contractProducts.Add(contractProductId, root);
            }

            // This removal has to happen before the recursive walk, otherwise the new containers
            // would be appended next to the stale ones.
            ConfigItemContainerHolders.RemoveAll(f => f.ContractProductId == contractProductId);
            DataQueryContainerHolders.RemoveAll(f => f.ContractProductId == contractProductId);

            RegisterConfigItemContainer(contractProductId, root, null);
        }


        /// <summary>
        /// Checkt  nach Kindern eines Containers.
        /// </summary>
        private void RegisterConfigItemContainer(string contractProductId, IPluginConfigItemContainer root, string oldPropertyName)
        {
            if (root != null)
            {
                foreach (PropertyInfo pi in root.GetType().GetProperties())
                {
                    var propertyName = pi.Name;


                    // Children and Parent are skipped because following them from the property
                    // walk would revisit containers or climb back up the tree and never stop.
                    if (propertyName == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(f => f.Children).Name)
                    {
                        continue;
                    }

                    if (propertyName == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(f => f.Parent).Name)
                    {
                        continue;
                    }


                  
                    string oldPropertyPath;
                    // The path is built by joining property names with dots, for example
                    // "Bankingdaten" then "Bankingdaten.Konto" one level down. At the root it is
                    // just the property name.
                    if (string.IsNullOrEmpty(oldPropertyName))
                    {
                        oldPropertyPath = pi.Name;
                    }
                    else
                    {
                        oldPropertyPath = oldPropertyName + "." + pi.Name;
                    }

                    // Only values that are IPluginConfigItemContainer are walked; a null value or
                    // any other container implementation is skipped.
                    if (typeof(IConfigItemContainer).IsAssignableFrom(pi.PropertyType))
                    {
                        var containerValue = pi.GetValue(root, null) as IConfigItemContainer;
                        if (containerValue is IPluginConfigItemContainer)
                        {
                            RegisterConfigItemContainer(contractProductId, containerValue as IPluginConfigItemContainer, oldPropertyPath);
                        }
                    }
                    else if (pi.PropertyType.GetInterfaces().Any(f => f == typeof(IList)))
                    {
                        // A list property is walked only when one of its generic arguments is a
                        // container type. A non-generic IList has no generic arguments and is
                        // never walked.
                        var gien = pi.PropertyType.GetGenericArguments();

                        if (gien.Any(f => typeof(IConfigItemContainer).IsAssignableFrom(f)))
                        {
                            var containerList = pi.GetValue(root, null) as IList;

                            // A null list value throws here, because only the element type was
                            // checked and not the value.
                            foreach (var containerListValue in containerList)
                            {
                                if (containerListValue is IPluginConfigItemContainer)
                                {
                                    RegisterConfigItemContainer(contractProductId, containerListValue as IPluginConfigItemContainer, oldPropertyPath);
                                }
                            }
                        }
                    }
                }



                // Containerholders
                RegisterContainers(contractProductId, root);
                // Children are registered before their parent, so in ConfigItemContainerHolders a
                // container always comes after its descendants. The data queries get the parent
                // path, not oldPropertyPath, so the property name is added to it only once.
                RegisterDataQueries(contractProductId, root, oldPropertyName);
            }
        }


        /// <summary>
        /// Registriert einen Configcontainer.
        /// </summary>
        /// <param name="contractProductId">The contract product id of the actual plugin</param>
        /// <param name="root">Das Configitemobjekt</param>
        private void RegisterContainers(string contractProductId, IPluginConfigItemContainer root)
        {
            ConfigItemContainerHolder cih = new ConfigItemContainerHolder();
            cih.ConfigItemContainer = root;
            cih.ContractProductId = contractProductId;
            ConfigItemContainerHolders.Add(cih);
        }

        private void RegisterDataQueries(string contractProductId, IConfigItemContainer root, string propertyPath)
        {
            foreach (var property in root.GetType().GetProperties().Where(f => typeof(IDataQueryContainer).IsAssignableFrom(f.PropertyType)))
            {
                var propertyValue = property.GetValue(root, null) as IDataQueryContainer;

                if (propertyValue != null)
                {
                    DataQueryContainerHolder dqch = new DataQueryContainerHolder();
                    dqch.ContractProductId = contractProductId;
                    dqch.ConfigItemContainerId = root.Id;
                    dqch.PropertyName = property.Name;
                    // At the root the propertyPath is null, which gives a path with a leading dot,
                    // for example ".Query".
                    dqch.PropertyPath = propertyPath + "." + property.Name;
                    dqch.DataQueryContainer = propertyValue;
                    DataQueryContainerHolders.Add(dqch);
                }
            }
        }

      

        /// <summary>
        /// Liste aller registrierten Configcontainer mit ihrer ContractProductId.
        /// </summary>
        public List<ConfigItemContainerHolder> ConfigItemContainerHolders => _configItemContainerHolders;

        /// <summary>
        /// Dictionary wobei die Keys die Typen von den CodeListen und die Values die Types des Codelisten enthalten.
        /// </summary>
        public Dictionary<Type, CodeListTypeDescriptorHolder> ListOfCodeListTables => _listOfCodeListTables;

        /// <summary>
        /// Fügt eine Codelistentable hinzu
        /// </summary>
        /// <param name="codeListType">Der Typ der Codeliste</param>
        public void AddCodeList(Type codeListType)
        {
            // The code list type needs a public parameterless constructor, and its instance is
            // created only to read ListType and AllowIsNotMapped.
            Common.Objects.CodeLists.ICodeList codeList = (Common.Objects.CodeLists.ICodeList) Activator.CreateInstance(codeListType);
            // The key is the list item type, not codeListType. A second code list or managed list
            // with the same item type is ignored and the first one stays.
            if (!ListOfCodeListTables.ContainsKey(codeList.ListType))
            {
                var codeListTypeDescriptorHolder = new CodeListTypeDescriptorHolder();
                codeListTypeDescriptorHolder.CodeListType = codeListType;
                codeListTypeDescriptorHolder.CodeListObjectTypeDescriptor = _mappingContainerContext.GetTypeDescriptor(codeList.ListType, ObjectTypeEnum.CodeList);
                codeListTypeDescriptorHolder.ListType = ListTypeEnum.CodeList;
                codeListTypeDescriptorHolder.AllowIsNotMapped = codeList.AllowIsNotMapped;

                ListOfCodeListTables.Add(codeList.ListType, codeListTypeDescriptorHolder);
            }
        }

        /// <summary>
        /// Fügt eine ManagedListTable hinzu
        /// </summary>
        /// <param name="configItemContainerId">Das Containerid der Codelistcontainer</param>
        /// <param name="managedListType">Der Managedlisttable</param>
        public void AddManagedList(string configItemContainerId, System.Type managedListType)
        {
            Common.Objects.ManagedLists.IManagedList managedList = (Common.Objects.ManagedLists.IManagedList) Activator.CreateInstance(managedListType);

            // Code lists and managed lists share one dictionary keyed by item type, so whichever
            // is added first for a type wins.
            if (!ListOfCodeListTables.ContainsKey(managedList.ItemType))
            {
                CodeListTypeDescriptorHolder codeListTypeDescriptorHolder = new CodeListTypeDescriptorHolder();
                codeListTypeDescriptorHolder.ConfigItemContainerId = configItemContainerId;
                codeListTypeDescriptorHolder.CodeListType = managedListType;
                codeListTypeDescriptorHolder.AllowIsNotMapped = managedList.AllowIsNotMapped;
                codeListTypeDescriptorHolder.CodeListObjectTypeDescriptor = MappingContainerContext.GetTypeDescriptor(managedList.ItemType, ObjectTypeEnum.CodeList);
                codeListTypeDescriptorHolder.ListType = ListTypeEnum.ManagedList;

                this.ListOfCodeListTables.Add(managedList.ItemType, codeListTypeDescriptorHolder);
            }
        }

        /// <summary>
        /// Mispdingcontainer Holders
        /// </summary>
        public List<galvotor.OffSite.ServiceLayer.Interfaces.MappingContainerHolder> MappingContainers
        {
            get
            {
                return _mappingContainerHolders;
            }
        }

        /// <summary>
        /// Datqueries Holders
        /// </summary>
        public List<DataQueryContainerHolder> DataQueryContainerHolders
        {
            get
            {
                return _dataQueryContainerHolders;
            }
        }

        /// <summary>
        /// Mappingcontainercontext des Hosts
        /// </summary>
        public MappingContainerContext MappingContainerContext
        {
            get { return _mappingContainerContext; }
        }

        public List<MappingContainerUseDescriptor> MappingContainerUsages => _mappingContainerUsages;
        public List<RequestedDocumentTypeUseDescriptor> RequestedDocumentTypeUsages => _requestedDocumentTypeUsages;
        public List<ActionDependencyHolder> ActionDependencies => _actionDependencies;
        public List<ActionSubTaskHolder> ActionSubTasks => _actionSubTasks;
        public List<TemplateDataHolder> TemplateDataHolders => _templateDataHolders;

        /// <summary>
        /// Gibt einen Configcontainer zurück welcher im Ausgangsplugin hinzugefügt wurde.
        /// </summary>
        /// <param name="contractProductId">Der ContractProductId der Config</param>
        /// <returns>Gibt einen Config Container als PluginConfigItemContainer zurück</returns>
        public IPluginConfigItemContainer GetConfigItemContainer(string contractProductId)
        {

            IPluginConfigItemContainer root = null;
            // Returns null for an unknown id, without throwing.
            _contractProducts.TryGetValue(contractProductId, out root);
            return root;
        }


    

        /// <summary>
        /// Registriert einen Action subtask
        /// </summary>
        /// <param name="contractProductId">Der ContractProductId</param>
        /// <param name="actionType">Der Type der ausführenden Aktion</param>
        /// <param name="actionSubTaskId">Der Name der Aktion</param>
        public void RegisterActionSubTask(string contractProductId, Type actionType, string actionSubTaskId, List<Type> profileObjectTypes, List<FileListWithType> fileList, bool hasHistory, ILocalizedString displayName)
        {
            // A subtask is found by contract product id and subtask id and updated in place; a new
            // holder is added only when none exists.
            var actionSubTaskHolder = ActionSubTasks.Where(f => f.ContractProductId == contractProductId && f.ActionSubTaskId == actionSubTaskId).FirstOrDefault();

            if (actionSubTaskHolder == null)
            {
                actionSubTaskHolder = new ActionSubTaskHolder();
                actionSubTaskHolder.ActionSubTaskId = actionSubTaskId;
                actionSubTaskHolder.ContractProductId = contractProductId;
                ActionSubTasks.Add(actionSubTaskHolder);
            }

            // An Action may appear in the file list of only one registered subtask. The lookup
            // skips this holder itself (a new one has no file list yet), so re-registering the
            // same subtask with the same actions updates it. A null fileList throws
            // NullReferenceException here.
            foreach (var listWithType in fileList)
            {
                var list = ActionSubTasks.Where(f => f != actionSubTaskHolder && f.FileList.Any(a => a.PropertyName == listWithType.PropertyName));
                if (list.Any())
                {
                    throw new Exception(string.Format("Die Action {0} hat zur Zeit {1} ActionErgebnisse.", listWithType, list.Count()));
                }
            }

            // The holder's fields are set only after the check has passed, so a failed call leaves
            // an existing holder unchanged.
            actionSubTaskHolder.FileList = fileList;
            actionSubTaskHolder.ProfileObjectTypes = profileObjectTypes;
            actionSubTaskHolder.HasHistory = hasHistory;
            actionSubTaskHolder.ActionType = actionType;
            actionSubTaskHolder.DisplayName = displayName;
        }

        /// <summary>
        /// Registriert Template data
        /// </summary>
        /// <typeparam name="T">Der Typ der Daten</typeparam>
        /// <param name="contractProductId">Der zugehörige Contract roduct id</param>
        /// <param name="actionId">Die Zugehörige Action id</param>
        /// <param name="data">Das IEnumerable.</param>
        /// <param name="documentType">Der DAtentyp.</param>
        /// <param name="propertyDescriptor">Die Ausdrucksbeschreibung</param>
        /// <param name="sourceTypes">Weitere Quellen</param>
        public void RegisterTemplateData<T>(string contractProductId, string actionId, IEnumerable<T> data, OffSiteDocumentTypeEnum documentType, string propertyDescriptor, params Type[] sourceTypes)
        {
            // PropertyDescriptor is set only when the holder is created. Later calls for the same
            // action replace the data, type and sources but keep the first descriptor.
            var templateDataHolder = TemplateDataHolders.Where(f => f.ContractProductId == contractProductId && f.ActionId == actionId).FirstOrDefault();

            if (templateDataHolder == null)
            {
                templateDataHolder = new TemplateDataHolder();
                templateDataHolder.ActionId = actionId;
                templateDataHolder.ContractProductId = contractProductId;
                templateDataHolder.PropertyDescriptor = propertyDescriptor;
                TemplateDataHolders.Add(templateDataHolder);
            }

            // Type records the element type T, because Data is kept as a non-generic reference.
            templateDataHolder.Type = typeof(T);
            templateDataHolder.Data = data;
            templateDataHolder.DocumentType = documentType;
            templateDataHolder.SourceTypes = sourceTypes;
        }

        /// <summary>
        /// Gibt einen Mappingcontainer von einer Config von einem Plugin zurück. Sollte der Mappingcontainer nicht existieren wird eine ArgumentNullException ausgelöst
        /// </summary>
        /// <param name="contractProductId">Der Name desContractProduct</param>
        /// <param name="configItemContainerId">Der Bezeichner der Configcontainer</param>
        /// <param name="name">Name des Mappingcontainers</param>
        /// <exception cref="ArgumentNullException">Falls der Container nicht exisitiert</exception>
        /// <returns>Gibt einen Mappingcontainer zurück</returns>
        public MappingContainer GetMappingContainer(string contractProductId, string configItemContainerId, string name)
        {
            var configItemContainerHolder = ConfigItemContainerHolders.Where(f => f.ContractProductId == contractProductId && f.ConfigItemContainer.Id == configItemContainerId).FirstOrDefault();

            if (configItemContainerHolder == null)
            {
                throw new System.ArgumentNullException("Container kann nicht gefunden werden ");
            }

            MappingContainerHolder mapp = GetMappingContainerHolder(contractProductId, name);

            // Works on a per-call copy, so the merge below never changes the registered root
            // container's lists.
            MappingContainerHolder tempContainer = GetMappingContainerHolder(mapp);

            // Merging needs the config container found above; a miss on either lookup throws
            // ArgumentNullException before any copy is made.
            MakeMappings(configItemContainerHolder.ConfigItemContainer, tempContainer);

            return tempContainer.MappingContainer;
        }

        /// <summary>
        /// Gibt einen Mappingcontainer für ein Contractproduct zurü.
        /// </summary>
        /// <param name="contractProductId">Die Contractproductid</param>
        /// <param name="name">Der Name des mappingcontainers</param>
        /// <returns>Ein Mappingcontainer</returns>
        private MappingContainerHolder GetMappingContainerHolder(string contractProductId, string name)
        {
            // "Not found" is reported as ArgumentNullException, and callers such as
            // GetMappingContainer pass that on. Only the first holder with this name is returned,
            // whatever its linked ids or mapping type.
            var mapp = _mappingContainerHolders.Where(f => f.ContractProductId == contractProductId && f.Name == name).FirstOrDefault();
            if (mapp == null)
            {
                throw new System.ArgumentNullException(string.Format("Container {0} des Plugins{1} wurde nicht gefunden", name, contractProductId));
            }
            return mapp;
        }

        /// <summary>
        /// Gibt einen Mappingcontainer eines Plugins zurück. Wichtig hier ist dass der Mappingcontainer nicht zu einem ConfigItemcontainer gehört.
        /// Da es ein Rootmappingcontainer ist.
        /// </summary>
        /// <param name="contractProductId">Der ProduktContract deines Plugins</param>
        /// <param name="name">Name des Mappingcontainers</param>
        /// <returns>Ein Mappignstab eines Plugins</returns>
        public MappingContainer GetRootMappingContainer(string contractProductId, string name)
        {
            MappingContainerHolder mapp = GetMappingContainerHolder(contractProductId, name);
            return mapp.MappingContainer;
        }

        /// <summary>
        /// Gibt einen Mappingcontainer zurück
        /// </summary>
        public MappingContainer GetRootMappingContainer(MappingContainerHolder _container)
        {
            // A linked holder's root is the holder of its contract product's root container (whose
            // id is the contract product id) with the same link. The result can be null when no
            // holder matches.
            if (_container.LinkedConfigItemContainerId != null)
            {
                var configItemContainerHolder = ConfigItemContainerHolders.Where(f => f.ConfigItemContainer.Id == _container.ContractProductId).FirstOrDefault();
                var configItemContainerHolderLink = ConfigItemContainerHolders.Where(f => f.ConfigItemContainer.Id == _container.LinkedContractProductId).FirstOrDefault();
                return _mappingContainerHolders.Where(f => f.ContractProductId == configItemContainerHolder.ContractProductId && f.ConfigItemContainerId == configItemContainerHolder.ContractProductId && f.LinkedContractProductId == configItemContainerHolderLink.ContractProductId && f.LinkedConfigItemContainerId == _container.LinkedConfigItemContainerId).FirstOrDefault()?.MappingContainer;
            }

            return GetRootMappingContainer(_container.ContractProductId, _container.Name);
        }

        /// <summary>
        /// Gibt einen Mappingcontainer zurück welcher für jede Instanz einzelnd ist.
        /// </summary>
        private MappingContainerHolder GetMappingContainerHolder(MappingContainerHolder _mappingContainerHolder)
        {
            // The new container gets its own Mappings list plus copies of the relation and
            // destination type lists. The Mappings objects themselves are shared with the
            // registered container, because the list copy copies references only.
            MappingContainer newMappingContainer = MappingContainerContext.CreateMappingContainer(_mappingContainerHolder.MappingContainer.Name, _mappingContainerHolder.MappingContainer.MappingContainerType);
            newMappingContainer.Mappings = new List<Mappings>(_mappingContainerHolder.MappingContainer.Mappings);
            newMappingContainer.RelationShipsTypes.AddRange(_mappingContainerHolder.MappingContainer.RelationShipsTypes);
            newMappingContainer.DestinationTypes.AddRange(_mappingContainerHolder.MappingContainer.DestinationTypes);

            return new MappingContainerHolder()
            {
                ConfigItemContainerId = _mappingContainerHolder.ConfigItemContainerId
                               ,
                ContractProductId = _mappingContainerHolder.ContractProductId
                               ,
                LinkedConfigItemContainerId = _mappingContainerHolder.LinkedConfigItemContainerId
                               ,
                LinkedContractProductId = _mappingContainerHolder.LinkedContractProductId
                               ,
                MappingType = _mappingContainerHolder.MappingType
                               ,
                Name = _mappingContainerHolder.Name
                               ,
                MappingContainer = newMappingContainer
            };

        }
        /// <summary>
        /// Macht ein mapping 
        /// </summary>
        /// <param name="_configItemContainer">Ein Typeocontainer</param>
        /// <param name="_mappingContainerHolder">Ein Mappingcontainerholder</param>
        private void MakeMappings(IPluginConfigItemContainer _configItemContainer, MappingContainerHolder _mappingContainerHolder)
        {
            if (_configItemContainer.Parent != null)
            {
                // Every parent in the chain is cast to IPluginConfigItemContainer, so an ancestor
                // that is not a plugin container throws InvalidCastException.
                MakeMappings((IPluginConfigItemContainer)_configItemContainer.Parent, _mappingContainerHolder);
            }

            if (_mappingContainerHolder.LinkedConfigItemContainerId != null)
            {
                // A linked container is matched by mapping type and by the linked ids, not by
                // name. Only the first match per config container is merged.
                var mappingContainerHolder = MappingContainers.Where(
                    f => 
                        f.ContractProductId == _mappingContainerHolder.ContractProductId
                        && f.ConfigItemContainerId == _configItemContainer.Id
                        && f.MappingType == _mappingContainerHolder.MappingType
                        && f.LinkedConfigItemContainerId == _mappingContainerHolder.LinkedConfigItemContainerId
                        && f.LinkedContractProductId == _mappingContainerHolder.LinkedContractProductId)
                        .FirstOrDefault();

                if (mappingContainerHolder != null)
                {
                    var mapping = mappingContainerHolder;
                    MergeMappings(_mappingContainerHolder.MappingContainer, mapping.MappingContainer);
                }
            }
            else
            {
                // An unlinked container is matched by name within the same contract product and
                // config container.
                var mappingContainerHolder = MappingContainers.Where(f => 
                    f.ContractProductId == _mappingContainerHolder.ContractProductId
                    && f.Name == _mappingContainerHolder.Name
                    && f.ConfigItemContainerId == _configItemContainer.Id)
                        .FirstOrDefault();

                if (mappingContainerHolder != null)
                {
                    MergeMappings(_mappingContainerHolder.MappingContainer, mappingContainerHolder.MappingContainer);
                }
            }
        }   

        /// <summary>
        /// Holt den zugehöreigen Mappingcontainer zu einem Dbx-File und Typ
        /// </summary>
        /// <typeparam name="T">Der Typ eines Processobjektes.</typeparam>
        /// <param name="contractProductId">Der aktuelle ContractProductId</param>
        /// <param name="configItemContainerId">Der benötigte</param>
        /// <param name="lambdaToContainerProperty">
        /// <example>
        /// Der ConfigitemContainerId wird über eine Lambdaexpression bezogen.
        /// In dem Fall ist eine Bankingdaten  eine Property 
        /// <code>GetMappingContainer(cpi.Id, "BankAccounts", f => f.Bankingdaten.KontoNr); </code> 
        /// </example>
        /// </param>
        /// <returns>Gibt einen Mappingcontainer</returns>
        public MappingContainer GetMappingContainer<T>(string contractProductId, string configItemContainerId, Expression<Func<T,object>> lambdaToContainerProperty)
        {
            // The property path from the lambda is used as the mapping container name, so the name
            // must have been registered in that same form.
            var propertyName = ReflectionHelper.GetPropertyNameWithPathAndType<T>(lambdaToContainerProperty);
            return GetMappingContainer(contractProductId, configItemContainerId, propertyName);
        }

        /// <summary>
        /// Gibt die Mappingcontainer aller Rootmappingcontainer der registrierten Plugins zurück.
        /// </summary>
        /// <returns>Die gefundenen Mappingcontainer</returns>
        public IEnumerable<MappingContainer> GetAllMappingContainers()
        {
            var mappingContainers = new List<MappingContainer>();
            // Only unlinked holders without a config container id are used, and only those of
            // contract products that are still registered.
            foreach (var mappingContainerHolder in _mappingContainerHolders.Where(IsRootContainer))
            {
                var mappingContainer = GetMappingContainer(mappingContainerHolder.ContractProductId, mappingContainerHolder.ContractProductId, mappingContainerHolder.Name);
                if (mappingContainer != null)
                {
                    mappingContainers.Add(mappingContainer);
                }
            }
            return mappingContainers;
        }


        /// <summary>
        /// Mergt 2 Mappings (Ja ich weiss dass Mergen nicht das leserlichste Wort ist, für mich aber schon)
        /// </summary>
        /// <param name="current">Der Mappingcontainer der mit merge ergänzt werden soll</param>
        /// <param name="merger">Der zu mergende Mappingconainer</param>
        private void MergeMappings(MappingContainer current, MappingContainer merger)
        {
            // Destination and relation types are added before the mappings. Whether a duplicate is
            // skipped is up to AddDestinationType and AddRelation.
            foreach (var destination in merger.DestinationTypes)
            {
                current.AddDestinationType(destination.TypeHolder);
            }

            foreach (var relation in merger.RelationShipsTypes)
            {
                current.AddRelation(relation.Destination.TypeHolder, relation.Source.TypeHolder);
            }

            // A mapping is keyed by its destination object id together with its object value. Only
            // the first current mapping with that key is replaced, and a mapping whose key is new
            // is appended.
            foreach (var mapp in merger.Mappings)
            {
                var mappToreplace = current.Mappings.Where(
                    f => f.Destination.MappingObject.ObjectType.ObjectId == mapp.Destination.MappingObject.ObjectType.ObjectId
                    && f.Destination.MappingObject.ObjectValue == mapp.Destination.MappingObject.ObjectValue)
                    .FirstOrDefault();
                MergeMappings(current, mappToreplace, mapp);
            }
        }


        /// <summary>
        /// enthält alle Mappings die nicht mehr gültig sind.
        /// </summary>
        public IEnumerable<Mappings> InvalidMappings
        {
            get { return _invalidMappings; }
        }

        /// <summary>
        /// Ersetzt ein Mapping
        /// </summary>
        /// <param name="current">Der Mappingcontainer der mit merge ergänzt werden soll</param>
        /// <param name="toReplace">Das Mapping was ersetzt werden soll</param>
        /// <param name="newMapping">Das Mapping was ersetzt wird</param>
        private static void MergeMappings(MappingContainer current, Mappings toReplace, Mappings newMapping)
        {
            // When toReplace is found, the new mapping takes its slot, so the order of mappings is
            // kept. An index below zero cannot happen for an item taken from the same list, but
            // the check leaves the list unchanged in that case.
            if (toReplace != null)
            {
                var index = current.Mappings.IndexOf(toReplace);
                if (index >= 0)
                {
                    current.Mappings[index] = newMapping;
                }
            }
            else
            {
                current.Mappings.Add(newMapping);
            }
        }

        /// <summary>
        /// Sucht einen Configcontainer mit der angegebenen Id unterhalb eines Containers.
        /// </summary>
        /// <param name="container">Der Startcontainer</param>
        /// <param name="configItemContainerId">Die gesuchte Id</param>
        /// <returns>Der gefundene Container oder null</returns>
        private IPluginConfigItemContainer FindConfigItemContainer(IPluginConfigItemContainer container, string configItemContainerId)
        {
            // Each call starts with an empty visited list, so a container reached again along the
            // same path returns null instead of recursing.
            return FindConfigItemContainer(container, configItemContainerId, new List<IPluginConfigItemContainer>());
        }

        private IPluginConfigItemContainer FindConfigItemContainer(IPluginConfigItemContainer container, string configItemContainerId, List<IPluginConfigItemContainer> visited)
        {
            if (visited.Contains(container))
            {
                return null;
            }

            if (container.Id == configItemContainerId)
            {
                return container;
            }

            visited.Add(container);

            if (container.Children != null)
            {
                foreach (IConfigItemContainer child in container.Children)
                {
                    // Every child is cast to IPluginConfigItemContainer, so a child of any other
                    // type throws InvalidCastException.
                    var found = FindConfigItemContainer((IPluginConfigItemContainer)child, configItemContainerId);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Registriert einen Mappingcontainer. Existiert bereits einer mit denselben Angaben, wird dessen Mappingcontainer ersetzt.
        /// </summary>
        /// <param name="contractProductId">Die Contractproductid</param>
        /// <param name="configItemContainerId">Die Id des Configcontainers</param>
        /// <param name="name">Der Name des Mappingcontainers</param>
        /// <param name="mappingContainer">Der Mappingcontainer</param>
        /// <param name="linkedContractProductId">Die verknüpfte Contractproductid</param>
        /// <param name="linkedConfigItemContainerId">Die Id des verknüpften Configcontainers</param>
        /// <param name="mappingType">Der Mappingtyp</param>
        public void RegisterMappingContainer(string contractProductId, string configItemContainerId, string name, MappingContainer mappingContainer, string linkedContractProductId, string linkedConfigItemContainerId, OffSiteMappingTypeEnum mappingType)
        {
            // A holder is identified by all six values together. Registering again with the same
            // values replaces only its MappingContainer, so any later lookup gets the new one.
            var mappingContainerHolder = _mappingContainerHolders.Where(f =>
                f.ContractProductId == contractProductId
                && f.ConfigItemContainerId == configItemContainerId
                && f.Name == name
                && f.LinkedConfigItemContainerId == linkedConfigItemContainerId
                && f.LinkedContractProductId == linkedContractProductId
                && f.MappingType == mappingType)
                .FirstOrDefault();

            if (mappingContainerHolder != null)
            {
                mappingContainerHolder.MappingContainer = mappingContainer;
                return;
            }

            mappingContainerHolder = new MappingContainerHolder();
            mappingContainerHolder.ContractProductId = contractProductId;
            mappingContainerHolder.ConfigItemContainerId = configItemContainerId;
            mappingContainerHolder.LinkedContractProductId = linkedContractProductId;
            mappingContainerHolder.LinkedConfigItemContainerId = linkedConfigItemContainerId;
            mappingContainerHolder.MappingType = mappingType;
            mappingContainerHolder.Name = name;
            mappingContainerHolder.MappingContainer = mappingContainer;
            _mappingContainerHolders.Add(mappingContainerHolder);
        }

       /// <summary>
       /// Prüft ob eine im mapping aufgeführte PropertyPath sich im destination wiederfindet. Falls nicht, wird das entsprechenden Mapping entfernt.
       /// </summary>
        public void RemoveInvalidMappings()
        {
            // Only unlinked holders are checked. Each one is compared against its merged view from
            // GetMappingContainer, which throws if its config container or name is no longer
            // registered. A root holder (without a config container id) belongs to the root
            // container of its contract product, as in GetAllMappingContainers.
            foreach (var mappingContainerHolders in _mappingContainerHolders.Where(f => f.LinkedConfigItemContainerId == null))
            {
                var linkedMappingContainer = mappingContainerHolders.MappingContainer;
                var mappingContainerHolder = GetMappingContainer(mappingContainerHolders.ContractProductId, mappingContainerHolders.ConfigItemContainerId ?? mappingContainerHolders.ContractProductId, mappingContainerHolders.Name);
                // ToList takes a snapshot first, because removing from the list it is still
                // enumerating would throw InvalidOperationException.
                foreach (var mapping in linkedMappingContainer.Mappings.Where(f=>!IsValidMapping(f, mappingContainerHolder)).ToList())
                {
                    linkedMappingContainer.Mappings.Remove(mapping);

                    // The Contains check stops a mapping that is met through more than one holder
                    // from being recorded twice.
                    if (!_invalidMappings.Contains(mapping))
                    {
                        _invalidMappings.Add(mapping);
                    }
                }
            }
        }

        /// <summary>
        /// Prüft ob das Mapping ein valides Mapping ist.
        /// </summary>
        /// <param name="_mapping">Das Mapping was geprüft wird.</param>
        /// <param name="_mappingContainer">Der MappingContainer des Mapping.</param>
        /// <returns>true, wenn eine passende Relation existiert</returns>
        private static bool IsValidMapping(Mappings _mapping, MappingContainer _mappingContainer)
        {
            // A mapping is valid when some relation has the same destination type. The source type
            // must also match only when the source is a code list or a managed list; every other
            // source is accepted once the destination matches.
            return _mappingContainer.RelationShipsTypes.Any(f => 
                f.Destination == _mapping.Destination.MappingObject.ObjectType 
                && 
                ((_mapping.Source.MappingObject.ObjectType.ObjectType != ObjectTypeEnum.CodeList && _mapping.Source.MappingObject.ObjectType.ObjectType != ObjectTypeEnum.ManagedList) || f.Source == _mapping.Source.MappingObject.ObjectType));
        }

        /// <summary>
        /// Resets everything registered. _filterConfigItems and _invalidMappings are not cleared,
        /// so they keep their entries.
        /// </summary>
        public void Clear()
        {
            _configItemContainerHolders.Clear();
            _listOfCodeListTables.Clear();
            _contractProducts.Clear();
            _mappingContainerHolders.Clear();
            _mappingContainerUsages.Clear();
            _requestedDocumentTypeUsages.Clear();
            _templateDataHolders.Clear();
            _actionDependencies.Clear();
            _actionSubTasks.Clear();
            _dataQueryContainerHolders.Clear();
        }

        /// <summary>
        /// The id of a registered container is enough to find its plugin, because the lookup goes
        /// up through GetRoot. The result is null when the id is unknown or when the root is not an
        /// IPlugin.
        /// </summary>
        public IPlugin GetPluginByPluginIdOrActionId(string contextId)
        {
            var holder = ConfigItemContainerHolders.Where(f => f.ConfigItemContainer.Id == contextId).FirstOrDefault();
            if (holder != null)
            {
                IConfigItemContainer itemContainer = holder.ConfigItemContainer.GetRoot();
                if (itemContainer != null && typeof(IPlugin).IsAssignableFrom(itemContainer.GetType()))
                {
                    return (IPlugin)itemContainer;
                }
            }
            return null;
        }

        public IEnumerable<IEnrichmentAction> GetEnrichmentActions()
        {
            // Every registered container is searched, including the nested ones. If GetChildren
            // returns descendants and not only direct children, the same action can be returned
            // more than once.
            return ConfigItemContainerHolders.SelectMany(f => f.ConfigItemContainer.GetChildren()).OfType<IEnrichmentAction>();
        }

        public IEnumerable<IFixedPostImportAction> GetFixedPostImportActions()
        {
            return ConfigItemContainerHolders.SelectMany(f => f.ConfigItemContainer.GetChildren()).OfType<IFixedPostImportAction>();
        }
        
        /// <summary>
        /// Prüft ob der Mappingcontainer ein RootService ist.
        /// </summary>
        /// <param name="f">Der zu prüfende Mappingcontainerholder</param>
        /// <returns>true, wenn es ein Rootmappingcontainer ist</returns>
        private bool IsRootContainer(MappingContainerHolder f)
        {
            // A root container belongs to a registered contract product and has no config
            // container id.
            return _contractProducts.Keys.Contains(f.ContractProductId) && f.ConfigItemContainerId == null;
        }

     

        #endregion
    }
}
