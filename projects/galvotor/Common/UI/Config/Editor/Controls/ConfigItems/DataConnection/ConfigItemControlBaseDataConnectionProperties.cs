using galvotor.Library.ConfigItems.Config.ConfigItems;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// Base class for ConfigItem controls, with DataConnectionProperties as ConfigItem type
    /// </summary>
    public class ConfigItemControlBaseDataConnectionProperties : ConfigItemControlBase<DataConnectionProperties>
    {
    }
}
