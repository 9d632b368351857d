/*
 * Gives a config container an editable name item; when that name holds text, the text replaces the
 * display name, otherwise the base class's display name is used.
 */
using galvotor.Library.Language.Objects;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.Library.ConfigItems.Config
{
    public class BaseConfigItemContainerWithName : BaseConfigItemContainer, IConfigItemContainerWithName
    {
        public BaseConfigItemContainerWithName()
        {
        }

        private ConfigItemBase<string> _Name;
        public virtual ConfigItemBase<string> Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public override ILocalizedString DisplayName
        {
            get
            {
                // A null Name, a null Value and an empty string all fall back to the base lookup.
                // A new LocalizedString is built on every read, so nothing is cached here.
                if (!string.IsNullOrEmpty(Name?.Value))
                {
                    return new LocalizedString(Name.Value);
                }
                return base.DisplayName;
            }
        }

       
    }
}
