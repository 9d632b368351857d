/*
 * Describes a plugin container. It has a series of Register methods, an enabled flag and a plugin
 * code held as config items, and typed get and set access to a setting chosen by an expression
 * from T to I.
 */
using System;
using System.Linq.Expressions;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IPluginConfigItemContainer : IConfigItemContainer
    {
        void RegisterTemporaryTables();
        void RegisterTemplateDatas();
        void RegisterMappingContainers();
        void RegisterRequestedDocumentTypes();
        void RegisterCodeLists();
        void RegisterManagedLists();
        void RegisterDependencies();
        void RegisterActionSubTasks();

        ConfigItemBase<bool> IsEnabled { get; set; }
        ConfigItemBase<string> PluginCode { get; set; }

        I GetValueFromSetting<T, I>(Expression<Func<T, I>> setting);

        void SetValueToSetting<T, I>(Expression<Func<T, I>> setting, I newValue);
    }
}
