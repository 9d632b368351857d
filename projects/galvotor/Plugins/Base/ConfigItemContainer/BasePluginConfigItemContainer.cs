/*
 * Base configuration container for plugins. It lazily supplies the default IsEnabled and
 * PluginCode items and offers empty virtual Register hooks for derived containers. Its
 * registration helpers find the owning plugin through the Parent chain and pass code lists,
 * managed lists, template data, action sub-tasks, dependencies and mapping containers to the
 * contract's MappingRegistrationService. Settings and actions are reached by lambda paths: the
 * path becomes a PropertyInfo list, a container whose ORM type descriptor matches the lambda's
 * root type is found in the container tree, and the properties are then read or written one level
 * at a time.
 */
using galvotor.Library;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Processors.StringProcessors;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Generic;
using galvotor.Storage;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Library.Export;

using galvotor.Library.Reflection;
using galvotor.Plugins.Base.Actions;

namespace galvotor.Plugins.Base.ConfigItemContainer
{
    public class BasePluginConfigItemContainer : BaseConfigItemContainer, IPluginConfigItemContainer
    {
        ConfigItemBase<string> pluginCode;
        ConfigItemBase<bool> _isEnabled;

        [LanguageDisplayName("Is enabled")]
        public virtual ConfigItemBase<bool> IsEnabled
        {
            get
            {
                // Created on first read with Value true. Assigning null through the setter makes
                // the next read build a fresh default again.
                if (_isEnabled == null)
                {
                    _isEnabled = new ConfigItemBase<bool>();
                    _isEnabled.Value = true;
                    _isEnabled.Type = ConfigItemTypeEnum.BOOL;
                    _isEnabled.DisplayName = new LocalizedString<LanguageItems>(t => t.GeneralGroupConfigItemIsEnabled);
                }
                return _isEnabled;
            }
            set => _isEnabled = value;
        }

        [LanguageDisplayName("Plugin code")]
        public virtual ConfigItemBase<string> PluginCode
        {
            get
            {
                // Unlike IsEnabled, no Value is assigned here; only the type and display name are
                // set.
                if (pluginCode == null)
                {
                    pluginCode = new ConfigItemBase<string>();
                    pluginCode.Type = ConfigItemTypeEnum.STRING;
                    pluginCode.DisplayName = new LocalizedString<LanguageItems>(t => t.GeneralGroupConfigItemPluginCode);
                }
                return pluginCode;
            }
            set => pluginCode = value;
        }


        #region Registration Overrides

        /// <summary>
        /// The base versions of these hooks do nothing, so a derived container overrides only the
        /// ones it needs.
        /// </summary>
        public virtual void RegisterMappingContainers()
        {

        }

        public virtual void RegisterRequestedDocumentTypes()
        {

        }

        public virtual void RegisterTemplateDatas()
        {

        }

        public virtual void RegisterCodeLists()
        {

        }

        public virtual void RegisterManagedLists()
        {

        }

        public virtual void RegisterDependencies()
        {

        }

        public virtual void RegisterTemporaryTables()
        {

        }
        
        public virtual void RegisterActionSubTasks()
        {
        }
        

        #endregion

        /// <summary>
        /// Returns this container if it implements IPlugin. Otherwise it walks up Parent and
        /// returns the first ancestor that implements IPlugin, or null if the chain ends first.
        /// Most helpers below dereference the result directly, so they need the container to be
        /// attached under a plugin.
        /// </summary>
        public IPlugin GetPlugin()
        {
            if (typeof(IPlugin).IsAssignableFrom(GetType()))
            {
                return (IPlugin)this;
            }
            else
            {
                IPluginConfigItemContainer pluginContainer = this;

                while (pluginContainer.Parent != null)
                {
                    // The explicit cast throws InvalidCastException if a parent does not implement
                    // IPluginConfigItemContainer.
                    pluginContainer = (IPluginConfigItemContainer)pluginContainer.Parent;

                    if (typeof(IPlugin).IsAssignableFrom(pluginContainer.GetType()))
                    {
                        return (IPlugin)pluginContainer;
                    }
                }
            }
            return null;  // Should not come here...
        }

        public MappingContainer GetMappingContainer<T>(Expression<Func<T, object>> lambdaToContainerProperty)
        {
            IPlugin plugin = GetPlugin();
            // The lookup is keyed by the owning plugin's Id, this container's Id and the lambda.
            return plugin.Context.ContractService.MappingRegistrationService.GetMappingContainer(plugin.Id, Id, lambdaToContainerProperty);
        }

        /// <summary>
        /// A mapping container is always built, with its plugin-code prefix processor, just to get
        /// the name derived from the lambda path. It is registered only if none with the same
        /// container Id, plugin Id and name exists, so repeated calls do not register duplicates.
        /// </summary>
        public void RegisterMappingContainerForConfiguration<T>(Expression<Func<T, object>> lambdaToContainerProperty, MappingContainerTypeEnum mappingContainerTypeEnum)
        {
            var plugin = GetPlugin();

            var mappingRegistrationService = plugin.Context.ContractService.MappingRegistrationService;

            var mappingContainer = CreateMappingContainer(ReflectionHelper.GetPropertyNameWithPathAndType(lambdaToContainerProperty), mappingContainerTypeEnum);

            if (!mappingRegistrationService.MappingContainers.Any((e) => e.ConfigItemContainerId == Id && e.ContractProductId == plugin.Id && e.Name == mappingContainer.Name))
            {
                mappingRegistrationService.RegisterMappingContainer(plugin.Id, Id, mappingContainer.Name, mappingContainer, null, null, OffSiteMappingTypeEnum.Configuration);
            }
        }

        /// <summary>
        /// Resolves the enrichment-action property from the lambda and registers the data under its
        /// path, the plugin Id and this container's Id. The instance creation below needs the
        /// property's declaring type to have a public parameterless constructor, otherwise it
        /// throws.
        /// </summary>
        protected void RegisterTemplateData<T, X>(Expression<Func<T, IEnrichmentAction>> enrichmentAction, IEnumerable<X> data, OffSiteDocumentTypeEnum documentType, params Type[] sourceTypes)
            where T : IConfigItemContainer
        {
            var propertyInfo = ReflectionHelper.GetPropertyInfoFromExpression(enrichmentAction);

            var propertyPath = ReflectionHelper.GetPropertyNameWithPathAndType(propertyInfo);

            // This is null when no plugin or contract service is reachable, and the call below
            // then throws.
            var mappingRegistrationService = GetContractService()?.MappingRegistrationService;

            Activator.CreateInstance(propertyInfo.ReflectedType);

            mappingRegistrationService.RegisterTemplateData<X>(GetPlugin()?.Id, Id, data, documentType, propertyPath, sourceTypes);
        }

        public void RegisterCodeList<CODELIST>() where CODELIST : class
        {
            RegisterCodeList(typeof(CODELIST));
        }

        public void RegisterCodeList(Type codelistType)
        {
            var plugin = GetPlugin();

            plugin.Context.ContractService.MappingRegistrationService.AddCodeList(codelistType);
        }

        /// <summary>
        /// Managed lists are registered against this container's Id, while code lists are
        /// registered only by type.
        /// </summary>
        public void RegisterManagedList<TList>() where TList : Common.Objects.ManagedLists.IManagedList
        {
            var plugin = GetPlugin();

            plugin.Context.ContractService.MappingRegistrationService.AddManagedList(Id, typeof(TList));
        }

        public IStorage GetContractDatabase()
        {
            return GetContractService()?.ContractDatabase;
        }

        public IContractService GetContractService()
        {
            // Each step is null-propagated, so a detached container or a plugin without a Context
            // yields null instead of throwing.
            return GetPlugin()?.Context?.ContractService;
        }

        /// <summary>
        /// Method to call if base plugin needs to provide an action for the load-type interface.
        /// </summary>
        /// <param name="subTaskProperty"></param>
        public void RegisterActionSubTask<T>(Expression<Func<T, ActionSubTask>> subTaskProperty)
          where T : IConfigItemContainer
        {
            // There is no live instance here, so a fresh instance of the property's declaring type
            // is created and its property is read. ProfileObjectTypes, FileList and HasHistory
            // therefore come from what a newly constructed container sets up, not from this
            // container's current values. The display name is read from the property's attributes.
            var propertyInfo = ReflectionHelper.GetPropertyInfoFromExpression(subTaskProperty);

            var propertyPath = ReflectionHelper.GetPropertyNameWithPathAndType(propertyInfo);

            var mappingRegistrationService = GetContractService()?.MappingRegistrationService;

            var instance = Activator.CreateInstance(propertyInfo.ReflectedType);

            var actionSubTask = (ActionSubTask)propertyInfo.GetValue(instance);

            mappingRegistrationService.RegisterActionSubTask(GetPlugin()?.Id, propertyInfo.ReflectedType, propertyPath, actionSubTask.ProfileObjectTypes, actionSubTask.FileList, actionSubTask.HasHistory, LanguageManager.GetDisplayName(propertyInfo));
        }

        public MappingContainerContext GetMappingContainerContext()
        {
            return GetContractService()?.MappingRegistrationService?.MappingContainerContext;
        }

        
        /// <summary>
        /// Generate a string processor for prefixing based on the pluginCode
        /// </summary>
        /// <param name="rootContainer"></param>
        /// <returns></returns>
        ProcessorMappingObject CreatePluginCodePrefixProcessor(MappingContainer rootContainer)
        {
            // Parameters are added in order: first the plugin's PluginCode item, then the mapped
            // value itself (t => t on ValueClass).
            ProcessorMappingObject pluginCodePrefixProcessor = rootContainer.CreateProcessor(typeof(ConcatProcessor));

            rootContainer.AddParameterToProcessor<BasePluginConfigItemContainer>(pluginCodePrefixProcessor, t => t.PluginCode);    // Plugin Code
            rootContainer.AddParameterToProcessor<ValueClass>(pluginCodePrefixProcessor, t => t);

            return pluginCodePrefixProcessor;
        }

        /// <summary>
        /// This overload attaches the plugin-code prefix processor to the new container.
        /// </summary>
        public MappingContainer CreateMappingContainer(string name, MappingContainerTypeEnum mappingContainerType)
        {
            MappingContainer rootContainer = GetMappingContainerContext().CreateMappingContainer(name, mappingContainerType);

            rootContainer.PluginCodePrefixProcessor = CreatePluginCodePrefixProcessor(rootContainer);

            return rootContainer;
        }

        public MappingContainer CreateMappingContainer<T>(string name, MappingContainerTypeEnum mappingContainerType)
        {
            // Unlike the non-generic overload, no prefix processor is attached; instead a relation
            // to itself and property mappings for T are generated.
            MappingContainer mappingContainer = GetMappingContainerContext().CreateMappingContainer(name, mappingContainerType);
            mappingContainer.AddRelationSelfAndGeneratePropertyMapping<T>();

            return mappingContainer;
        }

        public I GetValueFromSetting<T, I>(Expression<Func<T, I>> setting)
        {
            Type objType = typeof(T);

            var settingPath = ReflectionHelper.GetPropertyNameWithPath(setting);

            List<PropertyInfo> propertyInfos = CachedReflectionFunctions.GetPropertiesFromPath(objType, settingPath);

            return (I)GetSettingValue<T>(propertyInfos, default(T), this, GetMappingContainerContext().GetTypeDescriptor(objType, ObjectTypeEnum.Configuration), 0, true);   // Last provided parameter for initial type determination on root obj...
        }

        public void SetValueToSetting<T, I>(Expression<Func<T, I>> setting, I newValue)
        {
            Type objType = typeof(T);

            var settingPath = ReflectionHelper.GetPropertyNameWithPath(setting);

            List<PropertyInfo> propertyInfos = CachedReflectionFunctions.GetPropertiesFromPath(objType, settingPath);

            // Unlike the getter, the setter's search only goes up the Parent chain, never into
            // child properties.
            SetSettingValue(propertyInfos, default(T), this, GetMappingContainerContext().GetTypeDescriptor(objType, ObjectTypeEnum.Configuration), newValue);   // Last provided parameter for initial type determination on root obj...
        }


        /// <summary>
        /// The visited containers of one search. It is a field, so it is shared by every search on
        /// this instance and cleared only when a search starts with isInitial.
        /// </summary>
        List<IPluginConfigItemContainer> recursionAvoidanceList;
        /// <summary>
        /// This is not recursion due to a bug in the code...
        /// So recursion list is introduced to avoid property-graph-based recursion
        /// </summary>
        /// <param name="propertyInfos"></param>
        /// <param name="obj"></param>
        /// <param name="root"></param>
        /// <param name="ormTypeInfo"></param>
        /// <param name="i"></param>
        /// <param name="isInitial"></param>
        /// <returns></returns>
        object GetSettingValue<T>(List<PropertyInfo> propertyInfos, T obj, IPluginConfigItemContainer root, TypeDescriptor ormTypeInfo, int i=0, bool isInitial = false)
        {
            // Only the top-level call clears the visited list; recursive calls keep adding to the
            // same list.
            if (isInitial)
            {
                recursionAvoidanceList = new List<IPluginConfigItemContainer>();
            }

            // The search runs only at the start of the path when no object is given. If it finds
            // nothing, execution falls through to the null check and returns null.
            if ((i == 0) && (obj == null))
            {
                var searchTargetPluginConfigItemContainer = SearchConfigItemContainerByType(root, ormTypeInfo);


                if (searchTargetPluginConfigItemContainer != null)
                {
                    // Found!
                    return GetSettingValue(propertyInfos, searchTargetPluginConfigItemContainer, root, ormTypeInfo, 0);
                }
            }

            if (obj == null)
            {
                return null;
            }
            // Each call reads property i and recurses with i + 1 until the last property, whose
            // value is returned. For [Group, Setting], i = 0 reads Group from the container and i
            // = 1 reads Setting from that Group. A null at any level ends the walk with null.
            if (i < propertyInfos.Count - 1)
            {
                // Important to provide going forcefully downwards in the structure. No "wildcard" handling of root then...
                var nextObj = propertyInfos[i].GetValue(obj);

                return GetSettingValue(propertyInfos, nextObj, root, ormTypeInfo, i + 1);
            }

            return propertyInfos[i].GetValue(obj);
        }

        /// <summary>
        /// Depth-first search: it checks the container itself, then its parents, then every
        /// readable property whose value is an IPluginConfigItemContainer. A match compares the ORM
        /// type descriptor of the runtime type with ormTypeInfo.ObjectId. The visited list stops
        /// endless loops, because a child's Parent leads back to containers that were already
        /// checked.
        /// </summary>
        IPluginConfigItemContainer SearchConfigItemContainerByType(IPluginConfigItemContainer searchPluginConfigItemContainer, TypeDescriptor ormTypeInfo)
        {
            if (searchPluginConfigItemContainer != null && !recursionAvoidanceList.Contains(searchPluginConfigItemContainer))
            {
                recursionAvoidanceList.Add(searchPluginConfigItemContainer);

                // Needs a reachable contract service; GetContractService() is not null-checked
                // here.
                if (GetContractService().OrmTypeInfoContainer.GetOrmTypeDescriptor(searchPluginConfigItemContainer.GetType()) == ormTypeInfo.ObjectId)
                {
                    return searchPluginConfigItemContainer;
                }
                else
                {
                    // Try parent...
                    if (searchPluginConfigItemContainer.Parent != null && typeof(IPluginConfigItemContainer).IsAssignableFrom(searchPluginConfigItemContainer.Parent.GetType()))
                    {
                        var searchTargetPluginItem = SearchConfigItemContainerByType((IPluginConfigItemContainer)searchPluginConfigItemContainer.Parent, ormTypeInfo);

                        if (searchTargetPluginItem != null)
                        {
                            return searchTargetPluginItem;      // Found it
                        }
                    }

                    // Not the root found, so recurse in the children...
                    foreach (PropertyInfo propertyInfo in searchPluginConfigItemContainer.GetType().GetProperties().Where((e) => e.CanRead))
                    {
                        var searchTargetPluginItem = SearchConfigItemContainerByType(propertyInfo.GetValue(searchPluginConfigItemContainer) as IPluginConfigItemContainer, ormTypeInfo);

                        if (searchTargetPluginItem != null)
                        {
                            return searchTargetPluginItem;      // Found it
                        }
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Mirrors GetSettingValue but writes the last property. The search walks only up from root
        /// through Parent, and the cast throws if a parent is not an IPluginConfigItemContainer.
        /// </summary>
        void SetSettingValue<T>(List<PropertyInfo> propertyInfos, T obj, IPluginConfigItemContainer root, TypeDescriptor ormTypeInfo, object valueToSet, int i = 0)
        {
            if ((i == 0) && (obj == null))
            {
                IPluginConfigItemContainer searchPluginConfigItemContainer = root;
                bool found = false;

                while (searchPluginConfigItemContainer != null && !found)
                {
                    if (GetContractService().OrmTypeInfoContainer.GetOrmTypeDescriptor(searchPluginConfigItemContainer.GetType()) == ormTypeInfo.ObjectId)
                    {
                        // Found!
                        found = true;
                        root = searchPluginConfigItemContainer;
                        // After this nested call finishes, the outer call still holds a null obj
                        // and returns at the null check below, so the value is written only once.
                        SetSettingValue(propertyInfos, searchPluginConfigItemContainer, root, ormTypeInfo, valueToSet, 0);
                    }
                    else
                    {
                        // Try parent...
                        searchPluginConfigItemContainer = (IPluginConfigItemContainer)searchPluginConfigItemContainer.Parent;
                    }
                }
            }

            // Covers both a failed search and a null intermediate object; in either case the value
            // is not written and the caller is not told.
            if (obj == null)
            {
                return;
            }
            if (i < propertyInfos.Count - 1)
            {
                // Important to provide going forcefully downwards in the structure. No "wildcard" handling of root then...
                var nextObj = propertyInfos[i].GetValue(obj);

                SetSettingValue(propertyInfos, nextObj, root, ormTypeInfo, valueToSet, i + 1);
                return;
            }

            // propertyInfos[i] is the last property here, so the new value is written on the
            // object that owns the setting.
            propertyInfos[i].SetValue(obj, valueToSet);
        }

        /// <summary>
        /// Each lambda is resolved to the actual action instance in the container tree, found the
        /// same way settings are, and only the two Ids are stored. The holder is added to the
        /// contract's ActionDependencies.
        /// </summary>
        protected void RegisterActionDependency<action, dependsOnAction>(Expression<Func<action, IBaseAction>> lambdaToAction, Expression<Func<dependsOnAction, IBaseAction>> lambdaToDependsOnAction)
        {
            ActionDependencyHolder actionDependencyHolder = new ActionDependencyHolder(ActionDependencyHolder.SourceTypeEnum.Action);

            Type objType = typeof(action);

            var actionDependencyHolderActionString = ReflectionHelper.GetPropertyNameWithPath(lambdaToAction);

            List<PropertyInfo> propertyInfos = CachedReflectionFunctions.GetPropertiesFromPath(objType, actionDependencyHolderActionString);


            // NOTE: needs to be a ppropertyname under this type...
            actionDependencyHolder.ConfigItemContainerId = ((IBaseAction)GetConfigItemContainer(propertyInfos, default(action), this, GetMappingContainerContext().GetTypeDescriptor(objType, ObjectTypeEnum.Configuration), 0)).Id;

            Type dependsOnObjType = typeof(dependsOnAction);

            var dependsOnActionDependencyHolderActionString = ReflectionHelper.GetPropertyNameWithPath(lambdaToDependsOnAction);

            List<PropertyInfo> dependsOnPropertyInfos = CachedReflectionFunctions.GetPropertiesFromPath(dependsOnObjType, dependsOnActionDependencyHolderActionString);

            // NOTE: needs to be a ppropertyname under this type...
            actionDependencyHolder.DependsOnConfigItemContainerId = ((IBaseAction)GetConfigItemContainer(dependsOnPropertyInfos, default(dependsOnAction), this, GetMappingContainerContext().GetTypeDescriptor(dependsOnObjType, ObjectTypeEnum.Configuration), 0)).Id;

            var plugin = GetPlugin();
            plugin.Context.ContractService.MappingRegistrationService.ActionDependencies.Add(actionDependencyHolder);
        }

        /// <summary>
        /// Method to register TemporaryTable types
        /// </summary>
        /// <param name="ormType"></param>
        protected void RegisterTemporaryContractTableOrmType(Type ormType)
        {
            // Both overloads pass straight to ForceRegisterOrmType on the contract's ORM type
            // container; this one leaves the inherited-properties flag to that method's default
            // handling.
            GetContractService()
                .OrmTypeInfoContainer
                .ForceRegisterOrmType(ormType);
        }

        /// <summary>
        /// Method to register TemporaryTable types
        /// </summary>
        /// <param name="ormType"></param>
        /// <param name="handleInheritedPropertiesAsSystemField"></param>
        protected void RegisterTemporaryContractTableOrmType(Type ormType, bool handleInheritedPropertiesAsSystemField)
        {
            GetContractService()
                .OrmTypeInfoContainer
                .ForceRegisterOrmType(ormType, handleInheritedPropertiesAsSystemField);
        }

        /// <summary>
        /// Provides the value at the property path, starting at the IPluginConfigItemContainer associated to type T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyInfos"></param>
        /// <param name="obj"></param>
        /// <param name="root"></param>
        /// <param name="ormTypeInfo"></param>
        /// <returns></returns>
        object GetConfigItemContainer<T>(List<PropertyInfo> propertyInfos, T obj, IPluginConfigItemContainer root, TypeDescriptor ormTypeInfo, int i = 0)
        {
            // Searches only upward: it starts at root, moves to each Parent in turn and stops at
            // the first container whose ORM type descriptor matches. If none matches, the loop
            // ends with a null obj and the method returns null.
            if ((i == 0) && (obj == null))
            {
                IPluginConfigItemContainer searchPluginConfigItemContainer = root;

                while (searchPluginConfigItemContainer != null)
                {
                    if (GetContractService().OrmTypeInfoContainer.GetOrmTypeDescriptor(searchPluginConfigItemContainer.GetType()) == ormTypeInfo.ObjectId)
                    {
                        // Found!
                        root = searchPluginConfigItemContainer;
                        // Restarts at index 0 with the found container as obj, so the recursive
                        // call skips this search and walks the path from there.
                        return GetConfigItemContainer(propertyInfos, searchPluginConfigItemContainer, root, ormTypeInfo, 0);   // set found parent to root + reset index to 0 (start for in-search-tree-scan)
                    }

                    searchPluginConfigItemContainer = (IPluginConfigItemContainer)searchPluginConfigItemContainer.Parent;
                }
            }

            if (obj == null)
            {
                return null;
            }
            // Walks the path like GetSettingValue and returns the object held by the last
            // property; for RegisterActionDependency that is the action instance.
            if (i < propertyInfos.Count - 1)
            {
                // Important to provide going forcefully downwards in the structure. No "wildcard" handling of root then...
                var nextObj = propertyInfos[i].GetValue(obj);

                return GetConfigItemContainer(propertyInfos, nextObj, root, ormTypeInfo, i + 1);
            }

            return propertyInfos[i].GetValue(obj);
        }

    }
}
