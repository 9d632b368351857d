using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.UI.Config.Editor.Controls;
using galvotor.Common.UI.Config.Editor.Controls.ConfigItems;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.ConfigItems;

namespace galvotor.OffSite.UI.Controls.Profile
{
    /// <summary>
    /// Factory providing Editor-UI controls for custom ConfigItems, like
    /// the <see cref="ProfileConfigItem"/>.
    /// </summary>
    public class ProfileConfigItemControlFactory : ICustomConfigItemControlFactory
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ProfileConfigItemControlFactory"/>
        /// </summary>
        public ProfileConfigItemControlFactory()
        {
        }

        /// <summary>
        /// Creates an instance of an Editor Control to manipule a certain <see cref="IConfigItem"/>.
        /// </summary>
        /// <param name="configItem"><see cref="IConfigItem"/> to create a Editor Control for.</param>
        /// <param name="settingsLockService">An instance of an <see cref="ISettingsLockService"/>-implementing object.
        /// The created instance is expected to react on its <see cref="ISettingsLockService.AreSettingsUnLocked"/> state.</param>
        /// <returns>Created instance of an Editor Control,
        /// or <c>null</c> if no instance could be created for this <paramref name="configItem"/>.</returns>
        public ConfigItemControlBase Create(IConfigItem configItem, ISettingsLockService settingsLockService)
        {
            // Stays null for every item other than a ProfileConfigItem, so callers can try other
            // factories or fall back when nothing matches.
            ConfigItemControlBase toReturn = null;

            if (configItem is ProfileConfigItem)
            {
                // The lock service is handed to the control so it can follow the unlock state; no
                // check is made here that it is non-null.
                toReturn = new ProfileConfigItemControl(settingsLockService);
            }
            return toReturn;
        }
    }
}
