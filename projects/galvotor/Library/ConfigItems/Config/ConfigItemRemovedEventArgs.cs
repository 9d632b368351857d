/*
 * Event data announcing a removed config item, handed to the base constructor.
 */
namespace galvotor.Library.ConfigItems.Config
{
    public class ConfigItemRemovedEventArgs : ConfigurationEventArgsBase
    {
        public ConfigItemRemovedEventArgs(IConfigItem configItem) : base(configItem)
        {
        }
    }
}
