/*
 * Builds FileInfo objects for marker files in the Debug folder under
 * GalvotorFolders.LocalRootFolder and reports whether one exists. Nothing is cached: each property
 * read builds the path again from LocalRootFolder, and IsActive checks the disk at the time of the
 * call.
 */
using System.IO;
using galvotor.Library.OffSiteEnvironment;

namespace galvotor.Library.DebugFileSettings
{
    /// <summary>
    /// Marker files that a debug build (GalvotorSettings.IsDebug) reads to choose the portal and
    /// the database it connects to. A marker is active while its file exists in the Debug folder
    /// under the program's root folder.
    /// </summary>
    public static class DebugFiles
    {
        private static DirectoryInfo DebugFolder
        {
            get { return new DirectoryInfo(Path.Combine(GalvotorFolders.LocalRootFolder.FullName, "Debug")); }
        }

        private static FileInfo Marker(string name)
        {
            return new FileInfo(Path.Combine(DebugFolder.FullName, name));
        }

        public static bool IsActive(FileInfo markerFile)
        {
            // FileInfo keeps the Exists value from its first check, so a marker object held for a
            // while would report an old state after the file is created or deleted without this
            // refresh.
            markerFile.Refresh();
            return markerFile.Exists;
        }

        public static class PortalConnectionFiles
        {
            /// <summary>
            /// The marker name is the whole file name, so a file named ConnectPortalOnlineLocal.txt
            /// is not found at Debug\ConnectPortalOnlineLocal and does not count.
            /// </summary>
            public static FileInfo ConnectPortalOnlineLocalFile { get { return Marker("ConnectPortalOnlineLocal"); } }
            public static FileInfo ConnectPortalOnlineDevFile { get { return Marker("ConnectPortalOnlineDev"); } }
            public static FileInfo ConnectPortalOnlineCoreFile { get { return Marker("ConnectPortalOnlineCore"); } }
            public static FileInfo ConnectPortalOnlineTestFile { get { return Marker("ConnectPortalOnlineTest"); } }
            public static FileInfo ConnectPortalOnlineProductionFile { get { return Marker("ConnectPortalOnlineProduction"); } }
        }

        public static class DatabaseSelectionFiles
        {
            public static FileInfo ConnectDatabaseLocalFile { get { return Marker("ConnectDatabaseLocal"); } }
            public static FileInfo ConnectDatabaseDevFile { get { return Marker("ConnectDatabaseDev"); } }
            public static FileInfo ConnectDatabaseCoreFile { get { return Marker("ConnectDatabaseCore"); } }
            public static FileInfo ConnectDatabaseTestFile { get { return Marker("ConnectDatabaseTest"); } }
            public static FileInfo ConnectDatabaseProductionFile { get { return Marker("ConnectDatabaseProduction"); } }
        }
    }
}
