using System;
using System.IO;

namespace galvotor.Library.OffSiteEnvironment
{
    /// <summary>
    /// The program's folders and files. Everything the program writes lives under
    /// <see cref="LocalRootFolder"/>, which is derived from the user's local application data
    /// folder on every read; the starter's own files are beside the running program.
    /// </summary>
    public static class GalvotorFolders
    {
        /// <summary>
        /// Name of the update archive that the updater places in a product folder and the starter
        /// unpacks over its own folder (the updater builds it as "Update.dbp" and renames it to this).
        /// </summary>
        public static string UpdateFileName = "Update.zip";

        /// <summary>
        /// Local application data\galvotor; created when missing. Installed product versions live
        /// in &lt;root&gt;\&lt;version&gt;\&lt;AssemblyName&gt;.
        /// </summary>
        public static DirectoryInfo LocalRootFolder
        {
            get
            {
                return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "galvotor"));
            }
        }

        /// <summary>
        /// The products are installed under the root, so their data folder is the root itself.
        /// </summary>
        public static DirectoryInfo LocalDataFolder
        {
            get
            {
                return LocalRootFolder;
            }
        }

        /// <summary>
        /// The folder of the running starter, holding the relayer and the update archive.
        /// </summary>
        public static DirectoryInfo OffSiteStarterFolder
        {
            get
            {
                return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            }
        }

        /// <summary>
        /// The starter copies the relayer and the update archive here before it replaces its own
        /// files.
        /// </summary>
        public static DirectoryInfo UpdateStarterTempFolder
        {
            get
            {
                return new DirectoryInfo(Path.Combine(LocalRootFolder.FullName, "UpdateStarter"));
            }
        }

        public static DirectoryInfo LogFolder
        {
            get
            {
                return new DirectoryInfo(Path.Combine(LocalRootFolder.FullName, "Logs"));
            }
        }

        /// <summary>
        /// Holds languages.json and one language pack per language code.
        /// </summary>
        public static DirectoryInfo LanguagesFolder
        {
            get
            {
                return new DirectoryInfo(Path.Combine(LocalRootFolder.FullName, "Languages"));
            }
        }

        public static DirectoryInfo ThemesFolder
        {
            get
            {
                return new DirectoryInfo(Path.Combine(LocalRootFolder.FullName, "Themes"));
            }
        }

        /// <summary>
        /// The program's own temporary folder, for when the system's temp path cannot be read.
        /// </summary>
        public static DirectoryInfo SystemTempFolder
        {
            get
            {
                return new DirectoryInfo(Path.Combine(LocalRootFolder.FullName, "Temp"));
            }
        }

        /// <summary>
        /// The proxy settings, stored encrypted by the proxy manager.
        /// </summary>
        public static FileInfo GalvotorProxySettingsFile
        {
            get
            {
                return new FileInfo(Path.Combine(LocalRootFolder.FullName, "ProxySettings.dat"));
            }
        }
    }
}
