namespace galvotor.Library.OffSiteEnvironment
{
    /// <summary>
    /// The content of a product folder's version file: which product it is, the branch it was
    /// built for and the change set it was built from.
    /// </summary>
    public class GalvotorVersion
    {
        public string ProductName { get; set; }

        public EnvironmentEnum Branch { get; set; }

        public long SolutionChangeSet { get; set; }

        /// <summary>
        /// Name of the installed product (OfflineProductVersion.Name).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Folder below the version folder that holds the product (OfflineProductVersion.AssemblyName).
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Version number of the installed product, the contract version it belongs to.
        /// </summary>
        public long Version { get; set; }

        /// <summary>
        /// File version of the build, when the version file names one (shown in the program's info).
        /// </summary>
        public string FileVersion { get; set; }

        /// <summary>
        /// Assembly version of the build, when the version file names one (shown in the program's
        /// info).
        /// </summary>
        public System.Version AssemblyVersion { get; set; }
    }
}
