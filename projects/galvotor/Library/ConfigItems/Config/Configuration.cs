/*
 * Acts as the root section of the configuration tree and keeps a flat list of config items.
 * Sections and groups are not stored per item but derived from each item's Group.Section link. Add
 * ignores items the list already contains and raises ConfigItemAdded only for new ones. Remove
 * raises ConfigItemRemoved only when an item was actually removed. Every query except
 * GetAllConfigItems starts from ConfigItemsFiltered, so sections and groups without a visible item
 * drop out of the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
  public class Configuration : IConfiguration, ISection, ISortable
  {
    #region Constructors
    
    public Configuration()
    {
      configItems = new List<IConfigItem>();
      sections = new List<ISection>();
    }
    #endregion
    #region Events

    /// <summary>Ereignis das auftritt, wenn der Konfiguration ein Konfigurationselement hinzugefügt wurde.</summary>
    public event EventHandler<ConfigItemAddedEventArgs> ConfigItemAdded;

    /// <summary>Ereignis das auftritt, wenn der Konfiguration ein Konfigurationselement entfernt wurde.</summary>
    public event EventHandler<ConfigItemRemovedEventArgs> ConfigItemRemoved;

    #endregion
    #region Properties and Collections
    public string Id
    {
      // Id and Caption are fixed to "RootSection" regardless of content.
      get { return "RootSection"; }
    }
    
    private List<IConfigItem> configItems;
    
    private ICollection<ISection> sections;

    /// <inheritdoc />
    public PermissionEnum PermissionLevel { get; set; }

    /// <inheritdoc />
    public ILocalizedString Caption
    { 
      get { return new LocalizedString("RootSection"); }
    }

    /// <inheritdoc />
    public ISection Parent 
    {
      // Always returns null and discards assignments, so this object always counts as a tree root.
      get { return null; }
      set { }
    }

    /// <inheritdoc />
    public ICollection<ISection> ChildSections
    {
      get { return sections; }
    }

    /// <inheritdoc />
    public int SortOrder 
    {
      // Reading or setting throws NotSupportedException. GetRootSections and GetChildSections
      // order sections by this property.
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    #endregion
    #region Methods

    /// <inheritdoc />
    public void Add(IConfigItem configItem)
    {
      // Contains uses default equality, so a duplicate Add is silently ignored and raises no
      // event.
      if (configItems.Contains(configItem) == false)
      {
        configItems.Add(configItem);
        OnConfigurationItemAdded(configItem);
      }
    }

    /// <inheritdoc />
    public bool Remove(IConfigItem configItem)
    {
      bool removed = configItems.Remove(configItem);
      if (removed)
        OnConfigurationItemRemoved(configItem);

      return removed;
    }

    /// <inheritdoc />
    public IEnumerable<ISection> GetRootSections()
    {
      // Walks each visible item's section up to its topmost ancestor, removes duplicates, then
      // orders by SortOrder. Example: items in sections B and C, both children of A, each yield A,
      // which is returned once. An item with a null Group throws on enumeration.
      return ConfigItemsFiltered().Select(configItem => GetRoot(configItem.Group.Section)).Distinct().OrderBy(section => section.SortOrder);
    }

    private ISection GetRoot(ISection section)
    {
      if (section.Parent == null)
        return section;

      return GetRoot(section.Parent);
    }

    private bool IsRootedAtSection(IConfigItem configItem, ISection section)
    {
      // For interface-typed operands, == is reference equality. The check recurses depth-first
      // through all descendants, and a null ChildSections ends that branch with false.
      if (configItem.Group.Section == section)
        return true;
      else
        return (section.ChildSections == null) ? false : section.ChildSections.Any(s => IsRootedAtSection(configItem, s));
    }

    /// <inheritdoc />
    public IEnumerable<ISection> GetChildSections(ISection section)
    {
      IEnumerable<IConfigItem> configItems = this.ConfigItemsFiltered();
      // Keeps only direct children whose subtree holds a visible item. A null
      // section.ChildSections throws here, whereas IsRootedAtSection tolerates it.
      return section.ChildSections.Where(s=>configItems.Any(configItem =>  IsRootedAtSection(configItem, s))).OrderBy(childSection => childSection.SortOrder);
    }

    /// <inheritdoc />
    public IEnumerable<IGroup> GetGroups(ISection section)
    {
      return ConfigItemsFiltered().Where(configItem => configItem.Group.Section == section).Select(configItem => configItem.Group).Distinct().OrderBy(group => group.SortOrder);
    }

    /// <inheritdoc />
    public IEnumerable<IConfigItem> GetConfigItems(IGroup group)
    {
      // Distinct removes nothing for items added through Add, since Add already rejects anything
      // Contains finds. Results are ordered by Id.
      return ConfigItemsFiltered().Where(configItem => configItem.Group == group).Distinct().OrderBy(configuration => configuration.Id);
    }

    /// <inheritdoc />
    public IEnumerable<IConfigItem> GetAllConfigItems()
    {
      return configItems.AsEnumerable();
    }

    /// <summary>Gibt die sichtbaren Konfigurationselemente unter Berücksichtigung der <see cref="PermissionLevel"/> zurück.</summary>
    /// <returns>Sichtbare Konfigurationselemente</returns>
    protected IEnumerable<IConfigItem> ConfigItemsFiltered()
    {
      // PermissionLevel does not depend on the item. When it is Invisible, every item is hidden;
      // otherwise only items whose own Permission is Invisible are hidden.
      return configItems.Where(configItem => configItem.Permission != PermissionEnum.Invisible && PermissionLevel != PermissionEnum.Invisible);
    }

    /// <summary>Konfiguration bereinigen.
    /// Sämtliche Konfigurationselemente werden entfernt.</summary>
    public virtual void Clear()
    {
      // Removes items without raising ConfigItemRemoved and leaves ChildSections untouched.
      configItems.Clear();
    }

    private void OnConfigurationItemAdded(IConfigItem configItem)
    {
      // The null check skips raising the event when no handler is subscribed.
      if (ConfigItemAdded != null)
        ConfigItemAdded(this, new ConfigItemAddedEventArgs(configItem));
    }

    private void OnConfigurationItemRemoved(IConfigItem configItem)
    {
      if (ConfigItemRemoved != null)
        ConfigItemRemoved(this, new ConfigItemRemovedEventArgs(configItem));
    }
    #endregion
  }
}
