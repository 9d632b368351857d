/*
 * Describes one editable setting. It carries an id, localized labels, an editor type, a group, a
 * permission, and enabled, visible and locking flags. Its value is reached untyped through
 * GetValue, SetValue and GetValueType, and events signal changes to the value or the enabled
 * state.
 */
using System;
using System.Reflection;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItem : ISortable
    {
        event EventHandler<ConfigItemEventArgs> ValueChanged;
        event EventHandler<ConfigItemEventArgs> EnabledChanged;

        string Id { get; set; }
        ILocalizedString DisplayName { get; set; }
        ILocalizedString HelpText { get; set; }
        ConfigItemTypeEnum Type { get; set; }
        IGroup Group { get; set; }
        PermissionEnum Permission { get; set; }
        /// <summary>
        /// The message comes back through the out parameter as a localized string, next to the
        /// boolean result.
        /// </summary>
        bool IsValid(out ILocalizedString message);
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool UseLocking { get; set; }

        object GetValue();
        void SetValue(object value);
        void SetValueThroughSelection(object selectedValue);
        PropertyInfo OriginalProperty { get; set; }

        Type GetValueType();
    }
}
