using System;

namespace galvotor.OffSite.ServiceLayer.PluginSettings
{
    /// <summary>
    /// Raised when the plugins of a contract do not match its installed configuration.
    /// </summary>
    public class PluginManagerException : Exception
    {
        public PluginManagerException(string message) : base(message)
        {
        }
    }
}
