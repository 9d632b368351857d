using System.IO;
using galvotor.Library.Converters;
using galvotor.Library.OffSiteEnvironment;

namespace galvotor.OffSite.Tools
{
    /// <summary>
    /// The program's local configuration: a ConfigurationContainer kept as JSON in the file
    /// Configuration.json of the program's local folder.
    /// </summary>
    public static class OffSiteConfigurationProvider
    {
        public static FileInfo ConfigurationFile
        {
            get { return new FileInfo(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "Configuration.json")); }
        }

        /// <summary>
        /// The standard language of the configuration; empty without a configuration file, and the
        /// callers then take their default language.
        /// </summary>
        public static string SelectedLanguage
        {
            get
            {
                FileInfo file = ConfigurationFile;
                if (!file.Exists)
                {
                    return new ConfigurationContainer().StandardLanguage;
                }

                return (JsonConverter.DeserializeObject<ConfigurationContainer>(File.ReadAllText(file.FullName)) ?? new ConfigurationContainer()).StandardLanguage;
            }
        }
    }
}
