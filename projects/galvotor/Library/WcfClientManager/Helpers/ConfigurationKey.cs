namespace galvotor.Library.WcfClientManager.Helpers
{
    /// <summary>
    /// The keys of the program's settings (appSettings of its .config file) that ProxyManager
    /// reads; each key is the member's name.
    /// </summary>
    public enum ConfigurationKey
    {
        PortalApiLocation,
        PortalApiPort,
        PortalApiBinding
    }
}
