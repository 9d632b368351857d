using System.Configuration;

namespace galvotor.Library.WcfClientManager.Helpers
{
    public static class ConfigurationHelper
    {
        /// <summary>
        /// The value of the key in the appSettings of the running program's .config file; the
        /// given default when the key is missing or empty there.
        /// </summary>
        public static string GetKey(ConfigurationKey key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key.ToString()];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
