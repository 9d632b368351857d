using System.IO;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.Objects.Account.Enums;

namespace galvotor.OffSite.ApplicationBase.Win.Helpers {
    /// <summary>
    /// Where the installed products lie and which of them run on this system.
    /// </summary>
    public static class ApplicationHelper {
        /// <summary>
        /// The products installed for a contract version, relative to the local data folder: {0} the
        /// product id, {1} the contract version. The updater puts each product in a folder of that
        /// version named by its assembly name, which the product id does not give, so the template
        /// names the version's folder.
        /// </summary>
        public static readonly string AssemblyExecutableLocationTemplate = "{1}";

        /// <summary>
        /// The same for a 64-bit system; the products run in either bitness.
        /// </summary>
        public static readonly string AssemblyExecutableLocationTemplate64Bit = AssemblyExecutableLocationTemplate;

        /// <summary>
        /// True when the file or folder exists below the root.
        /// </summary>
        public static bool FileExists(string root, string relativePath) {
            string path = Path.Combine(root, relativePath);
            return File.Exists(path) || Directory.Exists(path);
        }

        /// <summary>
        /// The platform a contract product asks for: every product runs on any platform.
        /// </summary>
        public static PlatformEnum GetPlatformByProduct(OfflineContractProductConfig contractProductConfig) {
            return PlatformEnum.All;
        }

        /// <summary>
        /// On a 64-bit system the products made for 64 bits or for all platforms run.
        /// </summary>
        public static bool IsProductCompatibleWithOS(PlatformEnum platform) {
            return platform == PlatformEnum.Windows64Bits || platform == PlatformEnum.All;
        }
    }
}
