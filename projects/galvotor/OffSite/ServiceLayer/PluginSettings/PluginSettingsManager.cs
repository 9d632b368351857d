/*
 * Turns the config item containers of the loaded plugins and of the product settings into one
 * Configuration tree for the settings UI, and writes edits back. The constructor stores its inputs
 * and calls Refresh, which builds a new Configuration and parses each root container with
 * ParseConfigItemContainer. That method recurses through child containers found by reflection and
 * gives each visible container a section. It places the container's config items into groups
 * following its UI definition, with permissions from the user's roles, and adds add and remove
 * buttons for containers held in lists; these buttons call Refresh again. Save passes each
 * container to OffSiteConfigSync and then saves the profile items of the current tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using galvotor.Common.Objects;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Library;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Reflection;
using galvotor.OffSite.Objects;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.ConfigItems;
using galvotor.OffSite.Objects.PluginManager;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Interfaces.PluginSettingsManager;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
    public class PluginSettingsManager : IPluginSettingsManager
    {
        public event EventHandler<MappingQueryButtonEventArgs> MappingQueryButtonClick;

        private string mSelectedLanguage;
        private IConfiguration mConfiguration = new Configuration();
        /// <summary>
        /// One entry per root container id, used to reuse a root section when another root
        /// container with the same Id is parsed in the same build.
        /// </summary>
        private List<RootSectionEntry> mRootSections = new List<RootSectionEntry>();
        private IConfigItemContainer mProductSettings;
        private OfflineContractConfig mContractConfig;
        private IContractService mContractService;
        /// <summary>
        /// The config items and buttons added in the latest build; the next build checks them when
        /// it starts.
        /// </summary>
        private List<IConfigItem> mConfigItems = new List<IConfigItem>();

        /// <summary>
        /// Raised at the end of each rebuild, after Configuration points to the new tree.
        /// </summary>
        public event EventHandler Refreshed;

        public PluginSettingsManager(IContractService contractService, string selectedLanguage, IConfigItemContainer currentProductSettings, OfflineContractConfig contractConfig)
        {
            mSelectedLanguage = selectedLanguage;
            mProductSettings = currentProductSettings;
            mContractConfig = contractConfig;
            mContractService = contractService;

            Refresh();
        }

        /// <summary>
        /// Replaced by a new object on each Refresh, so a reference taken earlier keeps the old
        /// tree.
        /// </summary>
        public IConfiguration Configuration => mConfiguration;
        public IConfigItemContainer ProductSettings => mProductSettings;


        public void Refresh()
        {
            RefreshConfig(ref mConfiguration);
        }

        /// <summary>
        /// The ref argument is the mConfiguration field, so the assignment on the next line
        /// replaces the field at once.
        /// </summary>
        private void RefreshConfig(ref IConfiguration config)
        {
            config = new Configuration();

            // The root section entries are cleared before the loop below, so no stored item matches
            // any section and every item from the previous build is removed from config.
            mRootSections = new List<RootSectionEntry>();

            foreach (IConfigItem configItem in mConfigItems.ToList())
            {
                if (mRootSections.Any(info => info.GetSection() == configItem) == false)
                    config.Remove(configItem);
            }

            mConfigItems = new List<IConfigItem>();

            if (config == null)
                throw new Exception("Configuration is null");

            config.PermissionLevel = PermissionEnum.ReadWrite;

            // Stays 0, so every root section gets sort order 0. Plugins are parsed first and the
            // product settings last.
            var configItemIndex = 0;
            foreach (var plugin in mContractService.PluginManager.Plugins.ToList())
                ParseConfigItemContainer(config, plugin, null, null, configItemIndex);

            if (mProductSettings != null)
                ParseConfigItemContainer(config, mProductSettings, null, null, configItemIndex);


            mConfiguration = config;


            Refreshed?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Returns the section created or reused for the container, or null when the license hides
        /// it. A null parent marks a root container. myProperty and myPropertyListIndexPlusOne give
        /// the property the container came from and its 1-based list position, and parentlist is
        /// the list holding it, if any.
        /// </summary>
        public ISortable ParseConfigItemContainer(IConfiguration config, IConfigItemContainer configItemContainer, IConfigItemContainer parentConfigItemContainer, ISortable parent = null, int sortorder = Int32.MinValue, PropertyInfo myProperty = null, int? myPropertyListIndexPlusOne = null, IEnumerable<IPluginConfigItemContainer> parentlist = null)
        {
            var plugin = configItemContainer?.GetRoot() as IPlugin;
            // An empty name is filled in and written into the container's Name. The first choice
            // is the property display name plus the list position, e.g. "Connection2" for the
            // second entry of a Connection list. Next comes the product description, then the
            // container's display name plus the position.
            if (configItemContainer is IConfigItemContainerWithName ccn)
            {
                var name = ccn.Name;
                if (string.IsNullOrEmpty(name.Value))
                {
                    if (myProperty != null)
                    {
                        name.Value = string.Format("{0}{1}", myProperty.GetDisplayName().GetString(mSelectedLanguage), myPropertyListIndexPlusOne).Trim();
                    }
                    else if (plugin?.ContractProductConfig?.OfflineContractProduct?.Description != null)
                    {
                        name.Value = plugin.ContractProductConfig.OfflineContractProduct.Description;
                    }
                    else
                    {
                        name.Value = string.Format("{0}{1}", configItemContainer.DisplayName.GetString(mSelectedLanguage), myPropertyListIndexPlusOne).Trim();
                    }
                }
            }

            ISortable currentSection;

            if (parent == null)
            {
                // A root id already seen in this build reuses its section, so the items of both
                // containers end up in the same section.
                var existingRootSection = mRootSections.Where(ei => ei.GetContainerId() == configItemContainer.Id).FirstOrDefault();
                if (existingRootSection is null)
                {
                    if (mContractService.LicenseService.EvaluateVisibility(configItemContainer))
                    {
                        currentSection = new Section(configItemContainer.DisplayName, configItemContainer.Id, sortorder);

                        var rootSectionEntry = new RootSectionEntry();
                        rootSectionEntry.SetContainerId(configItemContainer.Id);
                        rootSectionEntry.SetSection(currentSection);
                        mRootSections.Add(rootSectionEntry);

                        ((ISection)config).ChildSections.Add((Section)currentSection);
                    }
                    else
                    {
                        currentSection = null;
                    }
                }
                else
                {
                    currentSection = existingRootSection.GetSection();
                }
            }
            else
            {
                // Child sections hang under the parent's section. A container hidden by the
                // license gets none, and nothing below it is parsed.
                currentSection = mContractService.LicenseService.EvaluateVisibility(configItemContainer) ? new Section(configItemContainer.DisplayName, (ISection)parent, configItemContainer.Id, sortorder) : null;
            }

            // Checked before the null test below, so a plugin with user-managed profile object
            // types gets its profile item even when its own section is null.
            if (configItemContainer is IPlugin && mContractService.ProfileService.GetUserManagedProfileObjectTypesForContextId(configItemContainer.Id).ToList().Count > 0)
            {
                var profileConfigItem = new ProfileConfigItem(new Group(new Section(LanguageManager.GetLanguageItemTranslation<LanguageItems>(si => si.ProfileSectionName), (ISection)currentSection, configItemContainer.Id, sortorder), LanguageManager.GetLanguageItemTranslation<LanguageItems>(si => si.ProfileGroupName), 0, null), LanguageManager.GetLanguageItemTranslation<LanguageItems>(si => si.ProfileConfigItemDisplayName), configItemContainer.Id, 0, mContractService.ProfileService);

                config.Add(profileConfigItem);
            }


            if (currentSection != null)
            {
                IGroup currentGroup;
                // A section that is also a group holds the items itself; otherwise they go into a
                // new "Default" group at order 0.
                if (currentSection is IGroup)
                {
                    currentGroup = (IGroup)currentSection;
                }
                else
                {
                    currentGroup = new Group((ISection)currentSection, new LocalizedString("Default"), 0, configItemContainer);
                }

                // Sort order for child containers, counted across all child properties. Example: a
                // single container property followed by a list with two entries gives orders 0, 1
                // and 2.
                var ginger = 0;

                if (mContractService.LicenseService.EvaluateVisibility(configItemContainer))
                {

                    foreach (PropertyClass pi in CachedReflectionFunctions.GetProperties(configItemContainer.GetType()))
                    {
                        // Children and Parent are left out of the property walk, so child
                        // containers come only from the other properties.
                        if (pi.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IList<IConfigItemContainer>>(c => c.Children).Name)
                        {
                            if (pi.Property.Name != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IConfigItemContainer>(c => c.Parent).Name)
                            {
                                if (typeof(IPluginConfigItemContainer).IsAssignableFrom(pi.Property.PropertyType))
                                {
                                    ParseConfigItemContainer(config, (IPluginConfigItemContainer)pi.Property.GetValue(configItemContainer, null), configItemContainer, currentSection, ginger, pi.Property);

                                    ginger++;
                                }
                                else if (pi.Property != ReflectionHelper.GetPropertyInfoFromExpression<IPluginConfigItemContainer, IList<IConfigItemContainer>>(c => c.Children))
                                {
                                    // Only list properties whose first generic argument is a
                                    // plugin container count. Each entry is parsed with its
                                    // 1-based position and with the list itself, which gives it
                                    // the add and remove buttons.
                                    if (pi.Property.PropertyType.GetInterfaces().Any(type => type == (typeof(System.Collections.IList))) && pi.Property.PropertyType.GetGenericArguments().Count() > 0)
                                    {
                                        var childrenType = pi.Property.PropertyType.GetGenericArguments()[0];
                                        if (typeof(IPluginConfigItemContainer).IsAssignableFrom(childrenType))
                                        {

                                            if (pi.Property.GetValue(configItemContainer, null) is IEnumerable<IPluginConfigItemContainer> list)
                                            {
                                                var listIndex = 0;
                                                foreach (IPluginConfigItemContainer childConfigItemContainer in list)
                                                {
                                                    ParseConfigItemContainer(config, childConfigItemContainer, configItemContainer, currentSection, ginger, pi.Property, listIndex + 1, list);
                                                    ginger++;
                                                    listIndex++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                    // Maps each UI definition holder to the group that its children go into;
                    // holders without a parent map to currentGroup. A holder has to come after its
                    // parent in GetItems, or the dictionary lookup throws. When
                    // GalvotorSettings.IsDebug is set, the first holder must have no parent.
                    var uiHolderGroupMapping = new Dictionary<UIDefinitionHolder, IGroup>();
                    var counter = 0;
                    foreach (var hi in configItemContainer.GetUIDefinition().GetItems())
                    {
                        counter++;

                        if (GalvotorSettings.IsDebug)
                        {
                            if (uiHolderGroupMapping.Any() == false)
                            {
                                if (hi.Parent != null)
                                    throw new NotImplementedException("Hi should not happen here!");
                            }
                        }

                        if (hi.Parent == null)
                        {
                            uiHolderGroupMapping.Add(hi, currentGroup);
                            continue;
                        }
                        var parentConfigItemGroup = uiHolderGroupMapping[hi.Parent];


                        if (hi.IsGroup)
                        {
                            var g = new Group();
                            if (hi.LanguageDisplayName != null) { g.Caption = hi.LanguageDisplayName.GetDisplayName(); }
                            else { g.Caption = new LocalizedString(hi.DisplayName); }
                            // Groups are ordered by their 1-based position in the UI definition.
                            g.SortOrder = counter;

                            uiHolderGroupMapping.Add(hi, g);
                            parentConfigItemGroup.Children.Add(g);
                        }
                        else
                        {
                            if (hi.Property != null)
                            {
                                // The config item is read from the container property, set up and
                                // written back with SetValue, so the container holds the
                                // configured instance. It is placed in its parent holder's group,
                                // while its Group property is set to currentGroup.
                                var ci = (IConfigItem)hi.Property.GetValue(configItemContainer, null);
                                ci.OriginalProperty = hi.Property;
                                ci.Group = currentGroup;


                                ci.UseLocking = hi.UseLocking;
                                if (ci.DisplayName == null) ci.DisplayName = hi.Property.GetDisplayName();
                                if (ci.HelpText == null) ci.HelpText = hi.Property.GetDescription();

                                // Roles come from GetCurrentUserRoles, which the contract service
                                // caches. Invisible, ReadOnly and Enabled map to None, ReadOnly
                                // and ReadWrite, and any other value throws.
                                switch (hi.Evaluate(mContractService.GetCurrentUserRoles()))
                                {
                                    case UIElementState.Invisible:
                                        ci.Permission = PermissionEnum.None;
                                        break;
                                    case UIElementState.ReadOnly:
                                        ci.Permission = PermissionEnum.ReadOnly;
                                        break;
                                    case UIElementState.Enabled:
                                        ci.Permission = PermissionEnum.ReadWrite;
                                        break;
                                    default:
                                        throw new Exception(string.Format("Could not determine required UserRolePermissions. InvalidEnumValue: '{0}'", hi.Evaluate(mContractService.GetCurrentUserRoles())));
                                }

                                hi.Property.SetValue(configItemContainer, ci);

                                parentConfigItemGroup.Children.Add(ci);
                                config.Add(ci);
                                mConfigItems.Add(ci);
                            }

                        }
                    }

                    //Plugin-Container Buttons
                    if (parentlist != null)
                    {
                        var cb = new ButtonConfigItem<object>(currentGroup, new LocalizedString(string.Empty), 100);
                        cb.IsSystemButton = true;

                        if (cb.Permission == PermissionEnum.None) cb.Permission = PermissionEnum.ReadWrite;
                        if (cb.Permission == PermissionEnum.None) cb.Permission = PermissionEnum.ReadWrite;
                        var b = new AddConfigItemContainerButton(parentlist, configItemContainer, parentConfigItemContainer, new MethodInvoker(Refresh));
                        cb.Add(b);

                        var bb = new RemoveConfigItemContainerButton(parentlist, configItemContainer, new MethodInvoker(Refresh));
                        cb.Add(bb);


                        config.Add(cb);
                        mConfigItems.Add(cb);
                    }
                }
            }

            return currentSection;
        }

        private void OnMappingQueryButtonClick(string pluginId, string mappingName, string mappingDataContext, string mappingQueryItem)
        {
            var e = new MappingQueryButtonEventArgs(pluginId, mappingName, mappingDataContext, mappingQueryItem);

            MappingQueryButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// Will Save all user configurations for all product settings.
        /// </summary>
        public void Save()
        {
            // The product settings are saved first, then each plugin, then the profile items of
            // the current tree.
            Save(mProductSettings);
            foreach (var plugin in mContractService.PluginManager.Plugins)
            {
                Save(plugin);
            }

            saveProfileData();
        }

        private void saveProfileData()
        {
            // Taken from the current Configuration, so only profile items from the latest Refresh
            // are saved; an item without a Save delegate is skipped.
            var configItems = mConfiguration.GetAllConfigItems().OfType<ProfileConfigItem>();
            foreach (var configItem in configItems)
            {
                configItem.Save?.Invoke();
            }
        }

        /// <summary>
        /// Will Save all user configurations for the given product setting.
        /// </summary>
        public void Save(IConfigItemContainer settings)
        {
            // Saved under the contract's own product id, with no plugin id.
            OffSiteConfigSync.SyncContractConfiguration(mSelectedLanguage, mContractService, settings, mContractConfig.Contract.Id, null, mContractConfig.Contract.ProductId);
        }
        /// <summary>
        /// Will Save all user configurations for the given plugin.
        /// </summary>
        public void Save(IPluginConfigItemContainer plugin)
        {
            // Finds the product config whose ProductId equals the plugin's Id. When there is none,
            // nothing is saved and no error is raised.
            var coPro = mContractConfig.ContractProductConfigs.Where(c => c.OfflineContractProduct.ProductId == plugin.Id).FirstOrDefault();
            if (coPro == null)
                return;
            OffSiteConfigSync.SyncContractConfiguration(mSelectedLanguage, mContractService, plugin, mContractConfig.Contract.Id, plugin.Id, coPro.OfflineContractProduct.ProductId);
        }

        /// <summary>
        /// A null ContractProductConfigs list throws the same exception as a count mismatch.
        /// </summary>
        private void CheckInstallation(OffSiteContractConfigCollection contractConfig, IList<IPlugin> plugins)
        {
            // Every plugin needs one contract product config, so the counts must be equal.
            if ((contractConfig.ContractProductConfigs == null) || (plugins.Count != contractConfig.ContractProductConfigs.Count()))
                throw new PluginManagerException("After installation of plugin configuration is missing.");
        }
    }
}
