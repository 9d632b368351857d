/*
 * Declares the contract for a clickable button with a localized caption, enabled and visibility
 * flags, and property-change notification, plus a flag marking system buttons.
 */
using System.ComponentModel;

using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public interface IButton : INotifyPropertyChanged
    {
        ILocalizedString Caption { get;set;}
        bool Enabled { get; set; }
        bool Visible { get; set; }

        void Click();
    }

    public interface IButtonConfigItemBase
    {
        bool IsSystemButton { get; set; }
    }

}
