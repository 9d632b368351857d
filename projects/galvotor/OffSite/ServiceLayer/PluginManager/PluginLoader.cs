/*
 * Builds plugin objects from a contract configuration. For each product config of plugin type, it
 * finds the assembly (reusing one this instance already loaded under the same name, otherwise
 * loading it from the plugin directory), creates the configured class and gives it a context with
 * the account and contract services. It then applies the stored config, runs the plugin's database
 * scripts and keeps the plugin in Plugins with its product config attached. Each LoadPlugins call
 * replaces the earlier plugin list, while loaded assemblies stay cached for the life of the
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Common.Objects.Account;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginLoader;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using System.IO;
using galvotor.OffSite.Objects.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.Objects.Account.Collections;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;
using galvotor.Library.Reflection;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Plugins;
using galvotor.OffSite.Tools;
using galvotor.Plugins.Base;
using galvotor.Common.Objects;
using galvotor.Common.Tools.Helpers;


namespace galvotor.OffSite.ServiceLayer.PluginManager
{
    public class PluginLoader : IPluginLoader
    {
		#region Members
        /// <summary>
        /// This is the live result list of the latest LoadPlugins call; the constructor replaces
        /// this initial instance with a new empty list.
        /// </summary>
        private List<IPlugin> _plugins = new List<IPlugin>();
        /// <summary>
        /// These are assemblies loaded by this instance, found by simple name. The list is never
        /// cleared, so a later product with the same assembly name reuses the first assembly even
        /// if its configured file differs.
        /// </summary>
        private IList<Assembly> _assemblyList;
        /// <summary>
        /// The field is static, so the language is shared by all loaders in the process; it stays
        /// null until it is first read.
        /// </summary>
        private static string _selectedLanguage = null;
        private IAccountService _accountService;
        private IAuthenticationService _authenticationService;
        private IContractService _contractService;
        #endregion


        #region constructor
        /// <summary>
        /// Construct an object of type PluginLoader
        /// </summary>
        /// <param name="accountService">The account service to use</param>
        /// <param name="contractService">The contract service to use</param>
        public PluginLoader(IAccountService accountService, IAuthenticationService authenticationService, IContractService contractService)
        {
            _accountService = accountService;
            _contractService = contractService;
            _authenticationService = authenticationService;
            _plugins = new List<IPlugin>();
            _assemblyList = new List<Assembly>();
        }
        #endregion


        #region IPluginLoader
        /// <summary>
        /// The getter returns the internal list itself, not a copy. Changes callers make to it
        /// change the loader's state, and the next LoadPlugins clears it.
        /// </summary>
        public List<IPlugin> Plugins
        {
            get { return _plugins;}
        }

        /// <summary>
        /// The query dependencies between the loaded plugins' actions; none are known to the
        /// loader, so both lists stay empty.
        /// </summary>
        public PluginWorkflow Workflow
        {
            get { return _workflow; }
        }

        private PluginWorkflow _workflow = new PluginWorkflow();

        #endregion

        #region Static Properties
        /// <summary>
        /// The language is read lazily from configuration. An empty value counts as unset, so when
        /// the configured language is empty, each access reads the configuration again.
        /// </summary>
        private static string SelectedLanguage
        {
            get {
                if (string.IsNullOrEmpty(_selectedLanguage))
                {
                    _selectedLanguage = OffSiteConfigurationProvider.SelectedLanguage;
                }
                return _selectedLanguage; 
            }
            set { _selectedLanguage = value; }
        }
        #endregion


        #region Methods
        /// <summary>
        /// Only the plugin list is reset; cached assemblies stay, so assemblies are not loaded a
        /// second time when plugins are reloaded.
        /// </summary>
        private void LoadPlugins_()
        {
            _plugins.Clear();
        }

        /// <summary>
        /// Loads all the appropriate plugins from an OffSiteContractConfig object
        /// </summary>
        /// <param name="offSiteContractConfig">The OffSiteContractConfig object containing the configuration for all the plugins</param>
        public void LoadPlugins(OffSiteContractConfigCollection offSiteContractConfig)
        {
            // Clearing comes before the null check, so a null config or a null product list leaves
            // Plugins empty and does not keep the old plugins.
            LoadPlugins_();

            if (offSiteContractConfig == null || offSiteContractConfig.ContractProductConfigs == null)
            {
                return;
            }

            // Plugins keep the order of the product configs; each product creates a new instance,
            // even if an earlier product uses the same class.
            foreach (OffSiteContractProductConfigCollection offSiteContractProductConfig in offSiteContractConfig.ContractProductConfigs)
            {
                object p = LoadPlugin(offSiteContractProductConfig);
                // LoadPlugin returns null for product types other than Plugin, and those products
                // are skipped.
                if (p != null)
                {
                    // ContractProductConfig is assigned only after LoadPlugin has applied the
                    // config and run the database scripts, so during those steps this loader has
                    // not set it yet.
                    _plugins.Add((IPlugin)p);
                    ((IPlugin)p).ContractProductConfig = offSiteContractProductConfig;
                }
            }
        }
        #endregion


        #region Helper methods
        /// <summary>
        /// The context gets only the account and contract services. It is attached inside
        /// LoadPlugin before the config is applied, so the context is already present while the
        /// config is applied.
        /// </summary>
        private void PreLoadPlugin(object p)
        {
            PluginContext pluginContext = new PluginContext();
            pluginContext.AccountService = _accountService;
            pluginContext.ContractService = _contractService;

            ((IPlugin)p).Context = pluginContext;
        }

        private string GetPluginFilePath(OfflineProductVersion offlineProductVersion)
        {
            // The directory depends on both the product version and the contract version in the
            // contract service's current configuration; the assembly file name is joined onto it.
            return Path.Combine(PluginHelper.GetPluginDir(offlineProductVersion, _contractService.OffSiteContractConfigCollection.Contract.Version), offlineProductVersion.AssemblyFile);
        }

        private object LoadPlugin(OffSiteContractProductConfigCollection offSiteContractProductConfig)
        {
            if (offSiteContractProductConfig.OfflineProductVersion.ProductType == ProductTypeEnum.Plugin)
            {
                // GetType with throwOnError true throws when the class name is not found, instead
                // of returning null. The class needs a public parameterless constructor, and the
                // cast throws if it does not implement IPlugin.
                IPlugin p = (IPlugin)Activator.CreateInstance(GetAssembly(offSiteContractProductConfig.OfflineProductVersion).GetType(offSiteContractProductConfig.OfflineProductVersion.ClassName, true));

                PreLoadPlugin(p);
                LoadConfig(offSiteContractProductConfig, ref p);

                // The scripts run on every load, so each LoadPlugins call runs them again for
                // every plugin.
                p.ExecutePluginDatabaseScripts();

                return p;
            }

            return null;
        }

        private void LoadConfig(OffSiteContractProductConfigCollection offSiteContractProductConfig, ref IPlugin p)
        {
            // The plugin is passed by ref as a config container, so ApplyPluginConfig may replace
            // the instance. The cast afterwards takes whatever object it left behind, and that
            // object must still implement IPlugin.
            IConfigItemContainer configItemContainer =  p; 
            OffSiteConfigSync.ApplyPluginConfig(_contractService, SelectedLanguage, ref configItemContainer, offSiteContractProductConfig.OfflineContractProduct.ContractId, offSiteContractProductConfig.OfflineContractProduct.Id, offSiteContractProductConfig.OfflineContractProduct.ProductId, _accountService, offSiteContractProductConfig, 0);
            p = (IPlugin)configItemContainer;
        }

        /// <summary>
        /// Walks a config container recursively so that every list of child config containers holds
        /// at least one item. For an empty list it adds one new child and walks into that child;
        /// for a filled list it walks into each existing child. Only properties whose type
        /// implements IList&lt;IConfigItemContainer&gt; and is generic are considered.
        /// </summary>
        private void CreateEmptyChildConfigContainer(IPluginConfigItemContainer configItemContainer)
        {

            foreach (galvotor.Library.Reflection.PropertyClass property in CachedReflectionFunctions.GetProperties(configItemContainer.GetType()))
            {
                if (property.Property.PropertyType.GetInterfaces().Any(i => i == typeof(IList<IConfigItemContainer>)))
                {
                    if (property.Property.PropertyType.GetGenericArguments().Count() > 0)
                    {
                        // The generic Children and Parent links are skipped by comparing property
                        // names. Following Parent would lead back up the tree and make the
                        // recursion go in a circle.
                        if (ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IList<IConfigItemContainer>>(t => t.Children).Name != property.Property.Name)
                        {
                            if (ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IConfigItemContainer>(t => t.Parent).Name != property.Property.Name)
                            {
                                Type childType = property.Property.PropertyType.GetGenericArguments()[0];
                                // The element type is the first generic argument of the property
                                // type; lists of other element types are left as they are.
                                if (typeof(IPluginConfigItemContainer).IsAssignableFrom(childType)) // Als het icm object is
                                {
                                    IEnumerable<IPluginConfigItemContainer> childItemContainers = (IEnumerable<IPluginConfigItemContainer>)property.Property.GetValue(configItemContainer, null);
                                    if (childItemContainers.Count() == 0)
                                    {
                                        // Nog geen items in de list voor dit type -> eerste toegevoegen
                                        object o = Activator.CreateInstance(childType);
                                        // Add is looked up on the property's declared type and
                                        // called by reflection, because the list is only known
                                        // here as an IEnumerable.
                                        property.Property.PropertyType.GetMethod("Add").Invoke(childItemContainers, new object[] { o });
                                        CreateEmptyChildConfigContainer((IPluginConfigItemContainer)o);
                                    }
                                    else
                                    {
                                        // Heeft al items in de list, maar nu moet het child element nog gezet worden
                                        foreach (IPluginConfigItemContainer childItemContainer in childItemContainers)
                                        {
                                            CreateEmptyChildConfigContainer(childItemContainer);
                                        }
                                    }
                                }
                            } 
                        }
                    }
                }
            }
        }

        private Assembly GetAssembly(OfflineProductVersion productVersion)
        {
            // A cached assembly is preferred, so the same assembly is not loaded from disk again
            // for several products or several LoadPlugins calls.
            Assembly assembly = GetLoadedAssemblyByName(productVersion.AssemblyName);
            if (assembly == null)
            {
                // Nog niet geladen: laad het van schijf
                assembly = Assembly.LoadFrom(GetPluginFilePath(productVersion));
                // Voeg toe aan lijst van in geheugen geladen assemblies
                _assemblyList.Add(assembly);
            }
            return assembly;
        }

        private Assembly GetLoadedAssemblyByName(string assemblyName)
        {
            // Only the simple name is compared, case-sensitively, so two versions with the same
            // name match the first one cached.
            return _assemblyList.Where(a => a.GetName().Name == assemblyName).FirstOrDefault();
        }
        #endregion
    }
}
