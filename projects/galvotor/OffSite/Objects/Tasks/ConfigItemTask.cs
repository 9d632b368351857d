/*
 * Queued task carrying an IConfigItem, which stays null until assigned. Its constructor replaces
 * BaseTask's to_do_26px image with settings_26px.
 */
using galvotor.Common.Resources.Properties;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.OffSite.Objects.Tasks
{
    public class ConfigItemTask : BaseTask
    {

        #region Properties

        public IConfigItem ConfigItem { get => configItem; set => configItem = value; }

        #endregion

        #region Constructors

        public ConfigItemTask() {
            Image = Resources.settings_26px;
        }

        #endregion

        #region Fields

        private IConfigItem configItem;

        #endregion
    }
}
