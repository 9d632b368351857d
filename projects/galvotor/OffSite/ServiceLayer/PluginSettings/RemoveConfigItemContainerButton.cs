/*
 * Provides a settings button that removes one config item container from a collection and then
 * invokes a refresh delegate. IEnumerable has no Remove, so removal goes through reflection on the
 * collection's runtime type.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
    public class RemoveConfigItemContainerButton : ButtonBase
    {
        private IEnumerable<IConfigItemContainer> mConfigItemContainer;
        private IConfigItemContainer mCurrentConfigItemContainer;
        private Delegate mRefresh;
        private ILocalizedString mCaption;

        public RemoveConfigItemContainerButton(IEnumerable<IConfigItemContainer> collection, IConfigItemContainer current, Delegate refresh)
        {
            mConfigItemContainer = collection;
            mCurrentConfigItemContainer = current;
            mRefresh = refresh;
            Caption = new LocalizedString<LanguageItems>(si => si.RemoveConfigItemContainerButtonCaption);
        }

        public override ILocalizedString Caption
        {
            get => mCaption;
            set => mCaption = value;
        }

        public override void Click()
        {
            // The runtime type must have exactly one public Remove, as List<T> does; with none,
            // GetMethod returns null, and with overloads it throws.
            mConfigItemContainer.GetType().GetMethod("Remove").Invoke(mConfigItemContainer, new object[] { mCurrentConfigItemContainer });
            // Invoked with no arguments, and only after removal returns without throwing.
            mRefresh.DynamicInvoke();
        }
    }
}
