/*
 * Adds a user-editable name setting to a plugin config container and shows that name as the
 * container's display name once it holds text. The Name item is built on first read as a
 * Settings-type item, and DisplayName falls back to the base class whenever the name is null or
 * empty.
 */
using System;
using System.Linq.Expressions;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Language.Objects;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Plugins.Base.ConfigItemContainer
{
    public class BasePluginConfigItemContainerWithName : BasePluginConfigItemContainer, IPluginConfigItemContainerWithName
    {
        private ConfigItemBase<string> name;

        [LanguageDisplayName("Name")]
        public virtual ConfigItemBase<string> Name {
            get {
                // Built only on first read, so setting Name to null makes the next read create a
                // fresh default item.
                if(name == null) {
                    name = new ConfigItemBase<string>();
                    name.Type = ConfigItemTypeEnum.Settings;
                    name.DisplayName = new LocalizedString<LanguageItems>(r => r.GeneralGroupConfigItemName);
                    
                }
                return name;
            }
            set {
                name = value;
            }
        }
        public BasePluginConfigItemContainerWithName() {

        }
        public override ILocalizedString DisplayName {
            get {
                // A Value of "Sales" gives a plain LocalizedString "Sales"; a null item, null
                // Value or "" uses base.DisplayName.
                if(!String.IsNullOrEmpty(Name?.Value)) {
                    return new LocalizedString(Name.Value);
                }
                return base.DisplayName;
            }
        }
    }
}
