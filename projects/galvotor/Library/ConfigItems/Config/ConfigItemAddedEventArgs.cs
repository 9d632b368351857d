/*
 * Event data announcing an added config item, passed to the base constructor.
 */
namespace galvotor.Library.ConfigItems.Config
{
	public class ConfigItemAddedEventArgs : ConfigurationEventArgsBase
	{
		public ConfigItemAddedEventArgs(IConfigItem configItem) : base(configItem)
		{
			
		}
	}
}
