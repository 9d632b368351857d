/*
 * A settings button whose Click passes its stored collection, current container and parent to the
 * shared serializer helper and then runs the refresh callback. All four come from the constructor,
 * and the caption is taken from the LanguageItems copy-element entry.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.ServiceLayer.PluginSettings;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
	public class AddConfigItemContainerButton : ButtonBase
	{
		public AddConfigItemContainerButton(IEnumerable<IConfigItemContainer> collection, IConfigItemContainer current, IConfigItemContainer parent, Delegate refresh)
        {
	        this.collection = collection;
	        this.current = current;
	        this.parent = parent;
	        this.refresh = refresh;
	        this.Caption = new LocalizedString<LanguageItems>(languageItems => languageItems.AddConfigItemContainerButtonCaption);
        }

		private IEnumerable<IConfigItemContainer> collection;
		private IConfigItemContainer parent;
		private IConfigItemContainer current;
		private Delegate refresh;


		public override ILocalizedString Caption { get => caption;
		                                           set => caption = value;
		}
		private ILocalizedString caption;

		public override void Click()
        {
	        Common.Tools.Serializer.AddNewItemBasedOnCurrentItem(this.collection, this.current, this.parent);
	        // DynamicInvoke is called with no arguments, so refresh must take no parameters; it
	        // runs only if the serializer call returns without throwing.
	        this.refresh.DynamicInvoke();
        }
	}
}
