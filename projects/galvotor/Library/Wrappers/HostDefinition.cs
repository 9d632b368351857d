namespace galvotor.Library.Wrappers
{
    /// <summary>
    /// A download host: binding (HTTP, HTTPS or NETTCP), host name and port, as ProxyManager
    /// builds an address from them.
    /// </summary>
    public class HostDefinition
    {
        public string Binding { get; set; }

        public string Host { get; set; }

        public string Port { get; set; }
    }
}
