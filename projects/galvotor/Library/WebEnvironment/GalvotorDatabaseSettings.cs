/*
 * Holds five static flags that choose which database target the application connects to. Outside
 * debug, the flags are plain settable values that default to false. In debug, the first read of
 * any flag runs a one-time loader that sets exactly one target from the active debug selection
 * file.
 */
using galvotor.Library;
using galvotor.Library.DebugFileSettings;
using galvotor.Library.OffSiteEnvironment;
using System.Security.Principal;

namespace galvotor.Library.WebEnvironment
{
    public static class GalvotorDatabaseSettings
    {
        /// <summary>
        /// Set once the debug loader has chosen a target, so later reads skip the file checks.
        /// </summary>
        private static bool SettingsLoaded = false;
        private static bool _connectDatabaseProduction = false;
        private static bool _connectDatabaseDev = false;
        private static bool _connectDatabaseCore = false;
        private static bool _connectDatabaseTest = false;
        private static bool _connectDatabaseLocal = false;

        private static void _LoadDebugSettings()
        {
            // The loader also does nothing if any flag is already true, so a setter assignment
            // made before the first read overrides the debug files. SettingsLoaded then stays
            // false, and if every flag is later cleared, the next read loads again.
            if (GalvotorSettings.IsDebug && !SettingsLoaded && !_connectDatabaseLocal && !_connectDatabaseDev && !_connectDatabaseCore && !_connectDatabaseTest && !_connectDatabaseProduction)
            {
                // Files are checked in the order local, dev, core, test, production, and the first
                // active one wins; with no active file, local is chosen.
                if (DebugFiles.IsActive(DebugFiles.DatabaseSelectionFiles.ConnectDatabaseLocalFile))
                    _connectDatabaseLocal = true;
                else if (DebugFiles.IsActive(DebugFiles.DatabaseSelectionFiles.ConnectDatabaseDevFile))
                    _connectDatabaseDev = true;
                else if (DebugFiles.IsActive(DebugFiles.DatabaseSelectionFiles.ConnectDatabaseCoreFile))
                    _connectDatabaseCore = true;
                else if (DebugFiles.IsActive(DebugFiles.DatabaseSelectionFiles.ConnectDatabaseTestFile))
                    _connectDatabaseTest = true;
                else if (DebugFiles.IsActive(DebugFiles.DatabaseSelectionFiles.ConnectDatabaseProductionFile))
                    _connectDatabaseProduction = true;
                else
                    _connectDatabaseLocal = true;
                SettingsLoaded = true;
            }
        }

        /// <summary>
        /// Each getter runs the loader only in debug; setters write the field directly.
        /// </summary>
        public static bool ConnectDatabaseProduction { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectDatabaseProduction; } set { _connectDatabaseProduction = value; } }
        public static bool ConnectDatabaseDev { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectDatabaseDev; } set { _connectDatabaseDev = value; } }
        public static bool ConnectDatabaseCore { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectDatabaseCore; } set { _connectDatabaseCore = value; } }
        public static bool ConnectDatabaseTest { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectDatabaseTest; } set { _connectDatabaseTest = value; } }
        public static bool ConnectDatabaseLocal { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectDatabaseLocal; } set { _connectDatabaseLocal = value; } }
    }
}
