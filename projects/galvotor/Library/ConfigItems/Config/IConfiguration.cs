/*
 * Describes a root section that owns config items, laid out as sections holding groups that hold
 * items. Add, Remove and Clear change the set of items and come with added and removed events. The
 * Get methods walk the layout from the root sections down to the items.
 */
using System;
using System.Collections.Generic;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfiguration : ISection, ISortable
    {
        event EventHandler<ConfigItemAddedEventArgs> ConfigItemAdded;
        event EventHandler<ConfigItemRemovedEventArgs> ConfigItemRemoved;

        PermissionEnum PermissionLevel { get; set; }

        void Add(IConfigItem configItem);
        bool Remove(IConfigItem configItem);
        void Clear();

        IEnumerable<ISection> GetRootSections();
        IEnumerable<ISection> GetChildSections(ISection section);

        IEnumerable<IGroup> GetGroups(ISection section);
        IEnumerable<IConfigItem> GetConfigItems(IGroup group);

        IEnumerable<IConfigItem> GetAllConfigItems();
    }
}
