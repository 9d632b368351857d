/*
 * Keeps a tree of configuration containers and the records stored for it per contract in step, in
 * both directions. On write, SyncContractConfiguration walks the live object graph through
 * SyncContainer and SyncConfigItem. These compare each container and value with the loaded
 * records, flag new or differing rows as changed and flag rows no longer reached as deleted, and
 * then all changed rows are stored in one transaction. On read, ApplyPluginConfig fills a plugin's
 * graph through SyncContainerState, which binds containers to records by parent id, property name
 * and type name and loads values from stored JSON. Where a record is missing,
 * CreateContainerDefaults supplies defaults, the defaulted graph is written back and a fresh
 * instance is loaded once more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems.Attributes;
using galvotor.Library.Converters;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Serialization;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.Plugins.Base;
using galvotor.Storage.Sqlite;
using IQToolkit;

/// <summary>
/// Every method works only on its arguments; the record list and the list of ids left to delete are
/// shared by all recursive calls, which add rows to and remove ids from the same instances.
/// </summary>
internal static class OffSiteConfigSync
{
    /// <summary>
    /// Writes the state of configItemContainer and everything below it into the records of
    /// contractId and productId, and returns true when at least one tree or item record was new,
    /// changed or marked deleted. Rows are compared in memory first, and only rows flagged
    /// IsChanged are stored.
    /// </summary>
    internal static bool SyncContractConfiguration(string culture, IContractService dataService, IConfigItemContainer configItemContainer, string contractId, string contractProductId, string productId)
    {
        var changedFlag = false;
        List<OffSiteConfigTree> oldVersionConfigs = null;

        // Plugin containers are stored per contract product and product; any other container is
        // stored with no contract product id, under the product id it is synced with.
        if (typeof(IPluginConfigItemContainer).IsAssignableFrom(configItemContainer.GetType()))
        {
            oldVersionConfigs = dataService.GetConfigurationsByContractId(contractId).Where(x => x.ContractProductId == contractProductId && x.ProductId == productId).ToList();
        }
        else
        {
            oldVersionConfigs = dataService.GetConfigurationsByContractId(contractId).Where(x => x.ContractProductId == null && x.ProductId == productId).ToList();
        }

        // Every loaded tree id and item id starts as a deletion candidate, and the walk removes
        // each id it reaches. For example, with trees A and B and items a1 and b1 loaded, and B no
        // longer reachable, B and b1 remain and are marked deleted.
        var oldVersionConfigIdsThatMayStillNeedsToBeDeleted = new List<string>();
        oldVersionConfigIdsThatMayStillNeedsToBeDeleted.AddRange(oldVersionConfigs.Select(x => x.Id).ToList());
        oldVersionConfigIdsThatMayStillNeedsToBeDeleted.AddRange(oldVersionConfigs.SelectMany(x => x.OffSiteConfigItems).Select(x => x.Id).Distinct().ToList());
        // Distinct keeps one entry per id, because List.Remove only takes out the first match; a
        // duplicate would otherwise survive the walk and get its row deleted.
        oldVersionConfigIdsThatMayStillNeedsToBeDeleted = oldVersionConfigIdsThatMayStillNeedsToBeDeleted.Distinct().ToList();

        // The root call passes no property, no parent and no path. The null parent is what makes
        // SyncContainer run the deletion sweep once the whole graph has been walked.
        SyncContainer(culture, configItemContainer, ref oldVersionConfigs, contractId, contractProductId, productId, ref oldVersionConfigIdsThatMayStillNeedsToBeDeleted, null, 0, null, null);

        try
        {
            dataService.ContractDatabase.Session().BeginTransaction();
            // The flag is read after the walk and the sweep, so it also counts new rows, which
            // start as changed, and rows marked deleted.
            changedFlag = oldVersionConfigs.Any(x => x.IsChanged) ||
                          oldVersionConfigs.Where(x => x.OffSiteConfigItems != null).SelectMany(x => x.OffSiteConfigItems).Where(x => x.IsChanged).Any();

            // Changed items are gathered from the item lists of all loaded trees, deleted ones
            // included, and are stored after the trees within the same transaction.
            dataService.ContractDatabase.Session().StoreEntities(oldVersionConfigs.Where(x => x.IsChanged).ToList());
            dataService.ContractDatabase.Session().StoreEntities(oldVersionConfigs.Where(x => x.OffSiteConfigItems != null).SelectMany(x => x.OffSiteConfigItems).Where(x => x.IsChanged).ToList());

            dataService.ContractDatabase.Session().CommitTransaction();
        }
        catch
        {
            // A failure in either store rolls back both and rethrows, so the changed rows are
            // written together or not at all; the in-memory IsChanged flags stay set.
            dataService.ContractDatabase.Session().RollBackTransaction();
            throw;
        }

        return changedFlag;
    }

    /// <summary>
    /// Compares one container with its tree record, creating the record when none with the
    /// container's Id exists, and then recurses into child containers, container lists and values.
    /// p is the property the container was reached through and cachedPropertyPath is the parent's
    /// dotted path; both are null for the root.
    /// </summary>
    private static void SyncContainer(string culture,
        IConfigItemContainer configItemContainer, 
        ref List<OffSiteConfigTree> oldVersionConfigs, 
        string contractId, 
        string contractProductId,
        string productId,
        ref List<string> oldVersionConfigIdsThatMayStillNeedsToBeDeleted,
        PropertyInfo p,
        int propertyOrdinal,
        OffSiteConfigTree parentOffSiteConfigTree, string cachedPropertyPath)
    {
        OffSiteConfigTree ownOffSiteConfigTree = null;
        // The record is matched by the container's Id alone, across the whole loaded list.
        ownOffSiteConfigTree = oldVersionConfigs.Where(x => x.Id == configItemContainer.Id).FirstOrDefault();

        // A plugin starts a new empty path, so paths inside it are relative to the plugin.
        // Otherwise the property name is appended: path "Outer" with property "Inner" gives
        // "Outer.Inner", and an empty path with "Inner" gives "Inner".
        if (typeof(IPlugin).IsAssignableFrom(configItemContainer.GetType()))
        {
            cachedPropertyPath = string.Empty;
        }
        else if (p != null)
        {
            if (!string.IsNullOrWhiteSpace(cachedPropertyPath))
            {
                cachedPropertyPath += ".";
            }
            cachedPropertyPath += p.Name;
        }

        // A container with no stored record gets a new one bound to the current contract ids. It
        // is already flagged as changed and is added to the shared list, so later lookups and the
        // final store see it.
        if (ownOffSiteConfigTree == null)
        {
            ownOffSiteConfigTree = new OffSiteConfigTree();
            ownOffSiteConfigTree.Id = configItemContainer.Id;
            ownOffSiteConfigTree.ContractId = contractId;
            ownOffSiteConfigTree.ContractProductId = contractProductId;
            ownOffSiteConfigTree.ProductId = productId;
            ownOffSiteConfigTree.IsChanged = true;
            oldVersionConfigs.Add(ownOffSiteConfigTree);
        }

        // Each field below is assigned and flagged only when it differs, so an unchanged graph
        // leaves every row unflagged and nothing is stored.
        if (parentOffSiteConfigTree != null)
        {
            if (ownOffSiteConfigTree.ParentId != parentOffSiteConfigTree.Id)
            {
                ownOffSiteConfigTree.ParentId = parentOffSiteConfigTree.Id;
                ownOffSiteConfigTree.IsChanged = true;
            }
        }

        // ObjectName holds the fully qualified name of the container's runtime type.
        if (ownOffSiteConfigTree.ObjectName != AssemblyFunctions.GetFullyQualifiedName(configItemContainer.GetType()))
        {
            ownOffSiteConfigTree.ObjectName = AssemblyFunctions.GetFullyQualifiedName(configItemContainer.GetType());
            ownOffSiteConfigTree.IsChanged = true;
        }

        if (p != null)
        {
            if (ownOffSiteConfigTree.PropertyName != p.Name)
            {
                ownOffSiteConfigTree.PropertyName = p.Name;
                ownOffSiteConfigTree.IsChanged = true;
            }
        }

        // The display name is compared in serialized form, the same form SyncContainerState
        // deserializes to name containers.
        var cachedTranslationStream = Serializer.Serialize(configItemContainer.DisplayName);
        if (ownOffSiteConfigTree.ConfigItemContainerName != cachedTranslationStream)
        {
            ownOffSiteConfigTree.ConfigItemContainerName = cachedTranslationStream;
            ownOffSiteConfigTree.IsChanged = true;
        }


        if (ownOffSiteConfigTree.PropertyPath != cachedPropertyPath)
        {
            ownOffSiteConfigTree.PropertyPath = cachedPropertyPath;
            ownOffSiteConfigTree.IsChanged = true;
        }

        // Reaching the container keeps its record out of the deletion sweep.
        oldVersionConfigIdsThatMayStillNeedsToBeDeleted.Remove(ownOffSiteConfigTree.Id);

        // The counter counts every property in sorted order, including the skipped Children and
        // Parent properties, and is passed to each child as its ordinal.
        var currentPropertyOrdinal = 0;
        foreach (var prop in configItemContainer.GetType().GetProperties().OrderBy(x => x.GetCustomAttribute<ConfigItemOrdinalAttribute>()?.Ordinal ?? 0))
        {
            currentPropertyOrdinal++;
            //Children nicht als Config speichern
            if (prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(x => x.Children).Name ||
                prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(x => x.Parent).Name)
            {
                continue;
            }

            // A container-typed property recurses with this record as parent, so the child's
            // ParentId and path follow from here.
            if (typeof(IConfigItemContainer).IsAssignableFrom(prop.PropertyType))
            {
                SyncContainer(culture, (IConfigItemContainer)prop.GetValue(configItemContainer), ref oldVersionConfigs, contractId, contractProductId, productId, ref oldVersionConfigIdsThatMayStillNeedsToBeDeleted, prop, currentPropertyOrdinal, ownOffSiteConfigTree, cachedPropertyPath);
                continue;
            }

            // Only lists whose generic argument is a container type are walked. Each element is
            // synced under the same property with its 0-based position and is found again by its
            // own Id.
            if (prop.PropertyType.GetInterfaces().Any(x => x == typeof(IList)))
            {
                if (prop.PropertyType.GetGenericArguments().Any(y => typeof(IConfigItemContainer).IsAssignableFrom(y)))
                {
                    var child = (IList)prop.GetValue(configItemContainer);
                    var childOrdinal = 0;
                    foreach (IConfigItemContainer obj in child)
                    {
                        SyncContainer(culture, obj, ref oldVersionConfigs, contractId, contractProductId, productId, ref oldVersionConfigIdsThatMayStillNeedsToBeDeleted, prop, childOrdinal, ownOffSiteConfigTree, cachedPropertyPath);
                        childOrdinal++;
                    }
                    continue;
                }
            }

            // The property must hold an instance, because its Type is read before the call.
            if (typeof(IConfigItem).IsAssignableFrom(prop.PropertyType))
            {
                var value = (IConfigItem)prop.GetValue(configItemContainer);
                SyncConfigItem(value, ref oldVersionConfigs, contractId, contractProductId, value.Type, prop, ownOffSiteConfigTree, currentPropertyOrdinal, ref oldVersionConfigIdsThatMayStillNeedsToBeDeleted, cachedPropertyPath);
                continue;
            }
        }

        // The timestamp is refreshed only when something in this record changed.
        if (ownOffSiteConfigTree.IsChanged)
        {
            ownOffSiteConfigTree.LocalTimeStamp = DateTime.UtcNow;
        }

        // Only the root call, which has no parent, runs the sweep, and it does so after every
        // recursive call has returned; a sweep in a nested call would delete rows of containers
        // not yet visited.
        if (parentOffSiteConfigTree == null &&
            oldVersionConfigIdsThatMayStillNeedsToBeDeleted != null)
        {
            // Rows whose ids are still listed, whether trees or items, are flagged changed and
            // deleted rather than removed, so the store writes the deletion.
            var obsoleteIds = oldVersionConfigIdsThatMayStillNeedsToBeDeleted.ToList();

            foreach (var oldObsoleteOffSiteConfigTree in oldVersionConfigs.Where(x => obsoleteIds.Contains(x.Id)).ToList())
            {
                oldObsoleteOffSiteConfigTree.IsChanged = true;
                oldObsoleteOffSiteConfigTree.IsDeleted = true;
                oldObsoleteOffSiteConfigTree.LocalTimeStamp = DateTime.UtcNow;

            }

            foreach (var oldObsoleteOffSiteConfigItem in oldVersionConfigs.Where(x => x.OffSiteConfigItems != null).SelectMany(x => x.OffSiteConfigItems).Where(x => obsoleteIds.Contains(x.Id)).ToList())
            {
                oldObsoleteOffSiteConfigItem.IsChanged = true;
                oldObsoleteOffSiteConfigItem.IsDeleted = true;
                oldObsoleteOffSiteConfigItem.LocalTimeStamp = DateTime.UtcNow;
            }
        }
    }

    /// <summary>
    /// Compares one value with its item record under parentOffSiteConfigTree, creating the item
    /// when that tree has none for the property name, and keeps the value as JSON in Content. The
    /// first item with a matching property name is used.
    /// </summary>
    internal static void SyncConfigItem(IConfigItem parentIConfigItemContainer, ref List<OffSiteConfigTree> dbListOfOffSiteConfigTree, string contractId, string contractProductId, ConfigItemTypeEnum configItemType, PropertyInfo p, OffSiteConfigTree parentOffSiteConfigTree, int propertyOrdinal, ref List<string> oldVersionConfigIdsThatMayStillNeedsToBeDeleted, string cachedPropertyPath)
    {
        OffSiteConfigItem ownOffSiteConfigItem = null;
        ownOffSiteConfigItem = dbListOfOffSiteConfigTree.Where(x => x.Id == parentOffSiteConfigTree.Id && x.OffSiteConfigItems != null)?.SelectMany(x=>x.OffSiteConfigItems)?.Where(x=> x.PropertyName == p.Name)?.FirstOrDefault();
        
        if (ownOffSiteConfigItem == null)
        {
            // A new item is attached to its tree's item list, which is created when null, so the
            // final store finds it through the tree.
            ownOffSiteConfigItem = new OffSiteConfigItem();
            ownOffSiteConfigItem.IsChanged = true;
            ownOffSiteConfigItem.ContractId = contractId;
            ownOffSiteConfigItem.ContractProductId = contractProductId;
            ownOffSiteConfigItem.OffSiteConfigTreeId = parentOffSiteConfigTree.Id;
            ownOffSiteConfigItem.PropertyName = p.Name;
            ownOffSiteConfigItem.ConfigItemType = configItemType;
            if (parentOffSiteConfigTree.OffSiteConfigItems == null)
            {
                parentOffSiteConfigTree.OffSiteConfigItems = new List<OffSiteConfigItem>();
            }

            parentOffSiteConfigTree.OffSiteConfigItems.Add(ownOffSiteConfigItem);
        }

        // Comparing serialized JSON means that any change in the value's content marks the item as
        // changed, while a new object with equal content does not.
        var content = JsonConverter.SerializeObject(parentIConfigItemContainer.GetValue());

        foreach (var customAttribute in p.GetCustomAttributes(true))
        {
            if (typeof(GroupConfigItemAttribute).IsAssignableFrom(customAttribute.GetType()))
            {
                var groupName = ((GroupConfigItemAttribute)customAttribute).GroupName;
            }
            if (typeof(ConfigItemOrdinalAttribute).IsAssignableFrom(customAttribute.GetType()))
            {
                var ordinal = ((ConfigItemOrdinalAttribute)customAttribute).Ordinal;
            }
        }

        // This follows the same path rule as for containers: parent path "Outer" with property
        // "Limit" gives "Outer.Limit".
        if (!string.IsNullOrWhiteSpace(cachedPropertyPath))
        {
            cachedPropertyPath += ".";
        }
        cachedPropertyPath += p.Name;

        if (ownOffSiteConfigItem.PropertyPath != cachedPropertyPath)
        {
            ownOffSiteConfigItem.PropertyPath = cachedPropertyPath;
            ownOffSiteConfigItem.IsChanged = true;
        }

        if (ownOffSiteConfigItem.Content != content)
        {
            ownOffSiteConfigItem.Content = content;
            ownOffSiteConfigItem.IsChanged = true;
        }

        if (ownOffSiteConfigItem.ConfigItemType != configItemType)
        {
            ownOffSiteConfigItem.ConfigItemType = configItemType;
            ownOffSiteConfigItem.IsChanged = true;
        }

        // An item loaded with other contract ids takes the current ones and is flagged.
        if (ownOffSiteConfigItem.ContractId != contractId)
        {
            ownOffSiteConfigItem.ContractId = contractId;
            ownOffSiteConfigItem.IsChanged = true;
        }
        if (ownOffSiteConfigItem.ContractProductId != contractProductId)
        {
            ownOffSiteConfigItem.ContractProductId = contractProductId;
            ownOffSiteConfigItem.IsChanged = true;
        }

        if (ownOffSiteConfigItem.IsChanged)
        {
            ownOffSiteConfigItem.LocalTimeStamp = DateTime.UtcNow;
        }

        // Reaching the value keeps its item out of the deletion sweep.
        oldVersionConfigIdsThatMayStillNeedsToBeDeleted.Remove(ownOffSiteConfigItem.Id);
    }

    /// <summary>
    /// Loads the stored configuration into root, which must be a plugin. When SyncContainerState
    /// reports a missing record, the defaulted graph is written back through
    /// SyncContractConfiguration, and root is replaced with a new instance of the same type that is
    /// given a fresh context and loaded again.
    /// </summary>
    internal static void ApplyPluginConfig(IContractService contractService, string culture, ref IConfigItemContainer root, string contractId, string contractProductId, string productId, IAccountService accountService, OffSiteContractProductConfigCollection contractProductConfigCollection, int iteration)
    {
        var dependencyResolver = new OrmTypeEntityPolicy(contractService.OrmTypeInfoContainer);

        dependencyResolver.Include(ReflectionHelper.GetPropertyInfoFromExpression<OffSiteConfigTree, List<OffSiteConfigItem>>(x => x.OffSiteConfigItems), false);

        // Both the contract product id and the product id must match, as they do for plugin
        // containers on write.
        var offSiteConfigTrees = contractService.GetConfigurationsByContractId(contractId).Where(c => c.ContractProductId == contractProductId && c.ProductId == productId).ToList();

        if (SyncContainerState(contractService, culture, ref root, ref offSiteConfigTrees, contractId, contractProductId, productId, null))
        {
            // The repetition is bounded, because a call whose iteration is above 1 throws instead
            // of storing again. Starting at 1, a graph still incomplete after the store-and-reload
            // pass fails at iteration 2.
            if (iteration > 1)
            {
                throw new Exception("Update Schleife kam unerwartet zweimal vor...");
            }

            SyncContractConfiguration(culture, contractService, root, contractId, contractProductId, productId);
            // The reload starts from a new instance, so no defaulted objects or Children entries
            // from the first pass remain. root is passed by ref, so the caller receives the
            // reloaded instance.
            root = (IConfigItemContainer)Activator.CreateInstance(root.GetType());
            ((IPlugin)root).Context = new PluginContext() { AccountService = accountService, ContractService = contractService };
            ((IPlugin)root).ContractProductConfig = contractProductConfigCollection;
            ApplyPluginConfig(contractService, culture, ref root, contractId, contractProductId, productId, accountService, contractProductConfigCollection, iteration + 1);
        }
    }

    /// <summary>
    /// Fills root from the records in parentlist by binding each container to a record, and returns
    /// true when any record was missing and defaults or unset values were used instead.
    /// currentParentBinding is root's record; null marks the top call, which looks for the record
    /// without a parent.
    /// </summary>
    internal static bool SyncContainerState(
        IContractService contractService,
        string culture,
        ref IConfigItemContainer root, 
        ref List<OffSiteConfigTree> parentlist,
        string contractId,
        string contractProductId,
        string productId,
        OffSiteConfigTree currentParentBinding)
    {
        var anyTemporaryInsertedEntries = false;

        if (currentParentBinding == null)
        {
            currentParentBinding = parentlist.Where(x => x.ParentId == null).FirstOrDefault();
            // With no root record at all, the whole graph gets defaults and the walk stops here,
            // so the caller then stores it.
            if (currentParentBinding == null)
            {
                CreateContainerDefaults(contractService, culture, ref root, contractId, contractProductId, null);
                anyTemporaryInsertedEntries = true;
                return anyTemporaryInsertedEntries;
            }

            // The root's Id becomes the contract product id when there is one, and otherwise the
            // stored record's id. A later write of root therefore uses that same Id for its
            // record.
            if (!string.IsNullOrEmpty(contractProductId))
            {
                root.Id = contractProductId;
            }
            else
            {
                root.Id = currentParentBinding.Id;
            }
        }

        // Properties are sorted and counted by the same rule as in SyncContainer, so positions
        // computed here match those used on write.
        var currentPropertyOrdinal = 0;
        foreach (var prop in root.GetType().GetProperties().OrderBy(x => x.GetCustomAttribute<ConfigItemOrdinalAttribute>()?.Ordinal ?? 0))
        {
            currentPropertyOrdinal++;
            //Children nicht als Config speichern
            if (prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(x => x.Children).Name)
            {
                continue;
            }

            if (prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(x => x.Parent).Name)
            {
                continue;
            }

            if (typeof(IConfigItemContainer).IsAssignableFrom(prop.PropertyType))
            {
                // A child record is found by parent record id, property name and the fully
                // qualified name of the declared property type. Because SyncContainer stores the
                // runtime type's name, a record only matches when the property holds exactly its
                // declared type.
                var offSiteConfigTree = parentlist.Where(x => x.ParentId == currentParentBinding.Id 
                    && x.PropertyName == prop.Name 
                    && x.ObjectName == AssemblyFunctions.GetFullyQualifiedName(prop.PropertyType)
                    ).FirstOrDefault();
                var child = (IConfigItemContainer)prop.GetValue(root);

                // A null child is created, so every container property is set after loading.
                if (child == null)
                {
                    child = (IConfigItemContainer)Activator.CreateInstance(prop.PropertyType);
                    prop.SetValue(root, child);
                }

                if (offSiteConfigTree == null)
                {
                    CreateContainerDefaults(contractService, culture, ref child, contractId, contractProductId, prop);
                    anyTemporaryInsertedEntries = true;
                }
                else
                {
                    // An existing record gives the child its Id, which later lookups of the
                    // child's values rely on. A named child without a name takes the stored
                    // display name in the requested culture, or the property's display name when
                    // none was stored.
                    child.Id = offSiteConfigTree.Id;
                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(prop.PropertyType))
                    {
                        if (string.IsNullOrWhiteSpace(((IConfigItemContainerWithName)child)?.Name?.Value))
                        {
                            if (string.IsNullOrEmpty(offSiteConfigTree.ConfigItemContainerName))
                            {
                                ((IConfigItemContainerWithName)child).Name = new ConfigItemBase<string>() { Value = prop.GetDisplayName().GetString(culture) };
                            }
                            else
                            {
                                ((IConfigItemContainerWithName)child).Name = new ConfigItemBase<string>() { Value = Serializer.Deserialize(offSiteConfigTree.ConfigItemContainerName).GetString(culture) };
                            }
                        }
                    }
                }

                // The child is linked both ways and also listed in root.Children, which
                // SyncContainer skips when writing.
                child.Parent = root;

                root.Children.Add(child);
                // The child's own children are looked up under its record; a child that has just
                // been given defaults has none yet, so the parent's record stands in.
                anyTemporaryInsertedEntries |= SyncContainerState(contractService, culture, ref child, ref parentlist, contractId, contractProductId, productId, offSiteConfigTree ?? currentParentBinding);
                continue;
            }

            if (prop.PropertyType.GetInterfaces().Any(x => x == typeof(IList)))
            {
                if (prop.PropertyType.GetGenericArguments().Any(y => typeof(IConfigItemContainer).IsAssignableFrom(y)))
                {
                    var child = (IList)prop.GetValue(root);
                    // A list that already holds elements is left as it is; only an empty list is
                    // filled from records.
                    if (child.Count == 0)
                    {
                        // Only the first generic argument that is a container type is used, since
                        // both branches end with break.
                        foreach (var obj in prop.PropertyType.GetGenericArguments())
                        {
                            if (typeof(IConfigItemContainer).IsAssignableFrom(obj))
                            {
                                var offSiteConfigTrees = parentlist.Where(x => x.ParentId == currentParentBinding.Id 
                                    && x.PropertyName == prop.Name 
                                    && x.ObjectName == AssemblyFunctions.GetFullyQualifiedName(obj));
                                // With no records, one default element is created and named from
                                // the property's display name, and the graph is reported as
                                // incomplete so the caller stores it.
                                if (!offSiteConfigTrees.Any())
                                {
                                    var newObj = (IConfigItemContainer)Activator.CreateInstance(obj);

                                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(obj))
                                    {
                                        ((IConfigItemContainerWithName)newObj).Name = new ConfigItemBase<string>() { Value = LocalizedString.Format("Alle_{0}", prop.GetDisplayName()).GetString(culture).ToString() };
                                    }

                                    newObj.Parent = root;
                                    CreateContainerDefaults(contractService, culture, ref newObj, contractId, contractProductId, prop);

                                    root.Children.Add(newObj);
                                    child.Add(newObj);

                                    anyTemporaryInsertedEntries = true;
                                    break;
                                }


                                // Records are taken in Id order, so elements come back in the same
                                // order on every load. counter gives the first unnamed element an
                                // empty suffix and the next ones 1, 2 and so on.
                                var counter = 0;
                                foreach (var bindingOfObj in offSiteConfigTrees.OrderBy(x => x.Id))
                                {

                                    var newObj = (IConfigItemContainer)Activator.CreateInstance(obj);
                                    newObj.Id = bindingOfObj.Id;
                                    newObj.Parent = root;

                                    // The element is filled from its own record before its name is
                                    // checked, so any name loaded there is kept and the fallbacks
                                    // apply only when it stays empty.
                                    anyTemporaryInsertedEntries |= SyncContainerState(contractService, culture, ref newObj, ref parentlist, contractId, contractProductId, productId, bindingOfObj);

                                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(obj))
                                    {
                                        if (string.IsNullOrWhiteSpace(((IConfigItemContainerWithName)newObj)?.Name?.Value))
                                        {
                                            if (string.IsNullOrEmpty(bindingOfObj.ConfigItemContainerName))
                                            {
                                                ((IConfigItemContainerWithName)newObj).Name = new ConfigItemBase<string>() { Value = LocalizedString.Format("{0}_{1}", prop.GetDisplayName(), counter == 0 ? String.Empty : counter.ToString()).GetString(culture).Trim().ToString() };
                                            }
                                            else
                                            {
                                                ((IConfigItemContainerWithName)newObj).Name = new ConfigItemBase<string>() {
                                                    Value = Serializer.Deserialize(
                                                        bindingOfObj.ConfigItemContainerName).GetString(culture)
                                                };
                                            }
                                        }
                                    }

                                    root.Children.Add(newObj);
                                    child.Add(newObj);
                                    counter++;
                                }
                                break;
                            }
                        }
                    }
                    // The same list instance is written back to the property.
                    prop.SetValue(root, child);
                    continue;
                }
            }

            if (typeof(IConfigItem).IsAssignableFrom(prop.PropertyType))
            {
                var rootId = root.Id;
                // Values are looked up among the items of root's own record by property name,
                // ignoring rows marked deleted.
                var obj = parentlist.Where(x => x.Id == rootId).FirstOrDefault()?.OffSiteConfigItems.Where(x => x.PropertyName == prop.Name && !x.IsDeleted).FirstOrDefault();
                // A missing item leaves the value at its default and only reports the graph as
                // incomplete, which makes ApplyPluginConfig store and reload it.
                if (obj == null)
                {
                    anyTemporaryInsertedEntries = true;
                    continue;
                }

                var data = (IConfigItem)prop.GetValue(root);

                // SortOrder is the ordinal attribute's value when present, and otherwise the
                // 1-based position in sorted order. For example, the third property without the
                // attribute gets 3, and one marked with ordinal 7 gets 7.
                var propertyOrdinal = currentPropertyOrdinal;
                foreach (var customAttribute in prop.GetCustomAttributes(true))
                {
                    if (typeof(GroupConfigItemAttribute).IsAssignableFrom(customAttribute.GetType()))
                    {
                        var groupName = ((GroupConfigItemAttribute)customAttribute).GroupName;
                    }
                    if (typeof(ConfigItemOrdinalAttribute).IsAssignableFrom(customAttribute.GetType()))
                    {
                        propertyOrdinal = ((ConfigItemOrdinalAttribute)customAttribute).Ordinal;
                    }
                }

                // Content is the JSON written by SyncConfigItem and is read back as the value's
                // own type; the item's Id becomes the value's Id.
                data.SetValue(JsonConverter.DeserializeObject(obj.Content, data.GetValueType()));
                data.SortOrder = propertyOrdinal;
                data.Id = obj.Id;
            }
        }

        return anyTemporaryInsertedEntries;
    }

    /// <summary>
    /// Fills root and everything below it with default structure and names without reading any
    /// stored values. p is null only for the top container, which is also given an Id and a name;
    /// value properties keep whatever the instances hold, and nested containers get no Id here.
    /// </summary>
    internal static void CreateContainerDefaults(IContractService contractService, string culture, ref IConfigItemContainer root, string contractId, string contractProductId, PropertyInfo p)
    {
        if (p == null)
        {
            // Existing top-level records for this contract product are counted to number the new
            // root's name: none gives an empty suffix, and two give 2.
            var bindings = contractService.GetConfigurationsByContractAndContractProductId(contractId, contractProductId).Where(c => c.ParentId == null);
            if (contractProductId != null)
            {
                root.Id = contractProductId;
            }
            else
            {
                // With no contract product id, the root gets a new GUID, so each such call
                // produces a distinct Id.
                root.Id = Guid.NewGuid().ToString();
            }

            if (typeof(IConfigItemContainerWithName).IsAssignableFrom(root.GetType()))
            {
                if (string.IsNullOrWhiteSpace(((IConfigItemContainerWithName)root)?.Name?.Value))
                {
                    ((IConfigItemContainerWithName)root).Name = new ConfigItemBase<string>() { Value = LocalizedString.Format("{0}_{1}", root.GetType().GetDisplayName(), bindings.Count() == 0 ? string.Empty : bindings.Count().ToString()).GetString(culture).Trim().ToString() };
                }
            }
        }

        foreach (var prop in root.GetType().GetProperties().OrderBy(x => x.GetCustomAttribute<ConfigItemOrdinalAttribute>()?.Ordinal ?? 0))
        {
            //Children nicht als Config speichern
            if (prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IList<IConfigItemContainer>>(x => x.Children).Name)
            {
                continue;
            }
            if (prop.Name == ReflectionHelper.GetPropertyInfoFromExpression<IConfigItemContainer, IConfigItemContainer>(x => x.Parent).Name)
            {
                continue;
            }

            if (typeof(IConfigItemContainer).IsAssignableFrom(prop.PropertyType))
            {
                // The child is taken from the property as it is, so a container property must
                // already hold an instance. A named child without a name gets one from the "Alle_"
                // format and the property's display name.
                var child = (IConfigItemContainer)prop.GetValue(root);
                if (typeof(IConfigItemContainerWithName).IsAssignableFrom(prop.PropertyType))
                {
                    if (string.IsNullOrWhiteSpace(((IConfigItemContainerWithName)child)?.Name?.Value))
                    {
                        ((IConfigItemContainerWithName)child).Name = new ConfigItemBase<string>() { Value = LocalizedString.Format("Alle_{0}", prop.GetDisplayName()).GetString(culture).ToString() };
                    }
                }

                child.Parent = root;
                CreateContainerDefaults(contractService, culture, ref child, contractId, contractProductId, prop);
                root.Children.Add(child);
                prop.SetValue(root, child);
            }
            else
            {
                if (prop.PropertyType.GetInterfaces().Any(x => x == typeof(IList)))
                {
                    if (prop.PropertyType.GetGenericArguments().Any(y => typeof(IConfigItemContainer).IsAssignableFrom(y)))
                    {
                        var child = (IList)prop.GetValue(root);
                        // An empty container list gets exactly one default element of the first
                        // container generic argument, named with suffix 1; a list that already has
                        // elements is kept.
                        if (child.Count == 0)
                        {
                            foreach (var obj in prop.PropertyType.GetGenericArguments())
                            {
                                if (typeof(IConfigItemContainer).IsAssignableFrom(obj))
                                {
                                    var newObj = (IConfigItemContainer)Activator.CreateInstance(obj);
                                    if (typeof(IConfigItemContainerWithName).IsAssignableFrom(obj))
                                    {
                                        ((IConfigItemContainerWithName)newObj).Name = new ConfigItemBase<string>() { Value = LocalizedString.Format("{0}_{1}", prop.GetDisplayName(), 1).GetString(culture).ToString() };
                                    }
                                    newObj.Parent = root;
                                    CreateContainerDefaults(contractService, culture, ref newObj, contractId, contractProductId, prop);
                                    root.Children.Add(newObj);
                                    child.Add(newObj);
                                    break;
                                }
                            }
                        }
                        prop.SetValue(root, child);
                    }
                }
            }
        }
    }        
}
