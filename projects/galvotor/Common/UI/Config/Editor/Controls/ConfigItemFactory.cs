/*
 * Turns a config item into its editor control. CreateControl picks the control class from the
 * item's Type, checked against its value type. Create then gives an entity filter control its
 * type-info container, binds the item, and, when asked, hooks the control to the lock service's
 * change event. Combo box and button controls are generic and are built by reflection over the
 * item's value type.
 */
using System;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems.Proxy;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Encryption;
using galvotor.Library.Orm.TypeInfo;

namespace galvotor.Common.UI.Config.Editor.Controls
{
    /// <summary>
    /// Creates the editor control of one config item, chosen by the item's type and value type,
    /// and binds the item to it.
    /// </summary>
    public static class ConfigItemFactory
    {
        /// <summary>
        /// Returns null for item types that have no control. With registerSettingsLock the control
        /// follows the lock service's SettingsLockChanged until GroupView.Cleanup detaches it.
        /// </summary>
        public static ConfigItemControlBase Create(IConfigItem configItem, bool registerSettingsLock, OrmTypeInfoContainer ormTypeInfoContainer, ISettingsLockService settingsLockService)
        {
            ConfigItemControlBase control = CreateControl(configItem, settingsLockService);
            // Null also comes back when the Type is known but the value type does not match, e.g.
            // a CheckBox item whose value is not bool; nothing is bound or hooked then.
            if (control == null)
            {
                return null;
            }

            // The filter control reads the container while the item is bound, so it is set first.
            if (control is EntityFilterControl entityFilterControl)
            {
                entityFilterControl.OrmTypeInfoContainer = ormTypeInfoContainer;
            }

            control.ConfigItemBase = configItem;

            // With a null lock service the hook is skipped even when registration is asked, so the
            // control receives no lock changes.
            if (registerSettingsLock && settingsLockService != null)
            {
                settingsLockService.SettingsLockChanged += control.SettingsLockService_SettingsLockChanged;
            }

            return control;
        }

        private static ConfigItemControlBase CreateControl(IConfigItem configItem, ISettingsLockService settingsLockService)
        {
            // Read once for the type checks below; for ComboBox and Button it becomes the generic
            // argument of the control class.
            Type valueType = configItem.GetValueType();

            switch (configItem.Type)
            {
                case ConfigItemTypeEnum.TextSingleLine:
                case ConfigItemTypeEnum.TextMultiLine:
                case ConfigItemTypeEnum.File:
                case ConfigItemTypeEnum.Folder:
                case ConfigItemTypeEnum.TextPasswordSingleLine:
                    // The control for these five text-like types follows the value type, not the
                    // Type. A TextPasswordSingleLine item holding a plain string gets
                    // StringControl, and any of the five holding a ContractEncryptedString gets
                    // StringPasswordControl.
                    if (valueType == typeof(ContractEncryptedString))
                    {
                        return new StringPasswordControl(settingsLockService);
                    }
                    // Any other value type, e.g. int on a TextSingleLine item, yields null.
                    return valueType == typeof(string) ? new StringControl(settingsLockService) : null;
                case ConfigItemTypeEnum.CheckBox:
                    return valueType == typeof(bool) ? new CheckBoxControl(settingsLockService) : null;
                case ConfigItemTypeEnum.Date:
                    return valueType == typeof(DateTime) ? new DateControl(settingsLockService) : null;
                case ConfigItemTypeEnum.Integer:
                    // Integer items get DecimalControl whatever their value type, and it is built
                    // without the lock service.
                    return new DecimalControl();
                case ConfigItemTypeEnum.ComboBox:
                    // A value type of int, for example, gives ComboBoxControl<int>.
                    return CreateGeneric(typeof(ComboBoxControl<>), valueType, settingsLockService);
                case ConfigItemTypeEnum.Button:
                    return CreateGeneric(typeof(ButtonControl<>), valueType, settingsLockService);
                case ConfigItemTypeEnum.EntityFilter:
                    return new EntityFilterControl(settingsLockService);
                case ConfigItemTypeEnum.DataConnection:
                    return new DataConnectionControl(settingsLockService);
                case ConfigItemTypeEnum.Proxy:
                    return new ProxyControl(settingsLockService);
                default:
                    return null;
            }
        }

        private static ConfigItemControlBase CreateGeneric(Type genericControlType, Type valueType, ISettingsLockService settingsLockService)
        {
            // Activator passes the lock service to a constructor of the closed generic type; if
            // that type has no constructor accepting it, creation throws.
            return (ConfigItemControlBase)Activator.CreateInstance(genericControlType.MakeGenericType(valueType), settingsLockService);
        }
    }
}
