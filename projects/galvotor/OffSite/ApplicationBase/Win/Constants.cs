using System.IO;

namespace galvotor.OffSite.ApplicationBase.Win {
    public static class Constants {
        /// <summary>
        /// The product host (ApplicationStarter) that runs a contract's product in its own process.
        /// </summary>
        public const string ExecutableFileName = "ApplicationStarter.exe";

        /// <summary>
        /// The host as appended to its folder: with the leading separator.
        /// </summary>
        public static readonly string ExecutableFile = Path.DirectorySeparatorChar + ExecutableFileName;

        /// <summary>
        /// The host for 64-bit contracts, relative to its folder: the same host, which runs in
        /// either bitness.
        /// </summary>
        public static readonly string ExecutablePath64Bits = ExecutableFileName;
    }
}
