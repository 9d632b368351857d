/*
 * A settings button with a caller-supplied caption whose Click runs the stored handler through
 * DynamicInvoke with no arguments, so the handler must take no parameters.
 */
using System;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Language.Objects;
using galvotor.OffSite.ServiceLayer.PluginSettings;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
	public class MappingQueryButton : ButtonBase
	{
		public MappingQueryButton(ILocalizedString caption, Delegate clickHandler)
        {
	        this.caption = caption;
	        this.clickHandler = clickHandler;
        }

		/// <summary>
		/// Set only in the constructor; a null handler makes Click throw.
		/// </summary>
		private Delegate clickHandler;


		public override ILocalizedString Caption { get => caption;
		                                           set => caption = value;
		}
		private ILocalizedString caption;

		public override void Click()
        {
	        this.clickHandler.DynamicInvoke();
        }
	}
}
