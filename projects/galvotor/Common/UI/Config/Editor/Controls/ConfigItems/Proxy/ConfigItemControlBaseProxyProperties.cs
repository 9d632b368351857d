using galvotor.Library.ConfigItems.Config.ConfigItems;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.Proxy
{
    /// <summary>
    /// Base class for ConfigItem controls, with ProxyConfig as ConfigItem type
    /// </summary>
    public class ConfigItemControlBaseProxyProperties : ConfigItemControlBase<ProxyConfig>
    {
    }
}
