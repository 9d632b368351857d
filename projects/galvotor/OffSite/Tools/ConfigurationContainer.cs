/*
 * Holds the standard language setting, which starts as an empty string rather than null.
 */
namespace galvotor.OffSite.Tools
{
    public class ConfigurationContainer
    {
        public ConfigurationContainer()
        {
            StandardLanguage = string.Empty;
        }

        public string StandardLanguage { get; set; }
    }
}
