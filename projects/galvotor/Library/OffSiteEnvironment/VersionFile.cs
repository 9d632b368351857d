using System.Collections.Generic;
using System.IO;
using galvotor.Library.Converters;

namespace galvotor.Library.OffSiteEnvironment
{
    /// <summary>
    /// Reads the version file (JSON of a GalvotorVersion) that lies in a product folder.
    /// </summary>
    public static class VersionFile
    {
        public static string GetVersionFileName
        {
            get { return "version.json"; }
        }

        /// <summary>
        /// A folder without a version file counts as the build's own branch
        /// (GalvotorSettings.Branch), with no product name and change set 0.
        /// </summary>
        public static GalvotorVersion GetVersionInfoFromDirectory(DirectoryInfo directory)
        {
            FileInfo file = new FileInfo(Path.Combine(directory.FullName, GetVersionFileName));
            if (!file.Exists)
            {
                return new GalvotorVersion { Branch = GalvotorSettings.Branch };
            }

            return JsonConverter.DeserializeObject<GalvotorVersion>(File.ReadAllText(file.FullName));
        }

        /// <summary>
        /// The version files of the folder and of every folder below it (one per installed product);
        /// empty when the folder does not exist.
        /// </summary>
        public static List<GalvotorVersion> GetAllVersionsFromRootDirectory(DirectoryInfo directory)
        {
            List<GalvotorVersion> versions = new List<GalvotorVersion>();
            if (directory.Exists)
            {
                foreach (FileInfo file in directory.GetFiles(GetVersionFileName, SearchOption.AllDirectories))
                {
                    versions.Add(JsonConverter.DeserializeObject<GalvotorVersion>(File.ReadAllText(file.FullName)));
                }
            }

            return versions;
        }
    }
}
