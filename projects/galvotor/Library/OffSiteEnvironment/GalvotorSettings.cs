namespace galvotor.Library.OffSiteEnvironment
{
    /// <summary>
    /// Fixed settings of this build: a release of the production branch, with every developer
    /// switch off.
    /// </summary>
    public static class GalvotorSettings
    {
        /// <summary>
        /// Developer mode: skips the self-update, reads the portal from debug marker files and
        /// unlocks settings without the portal. Off in this build.
        /// </summary>
        public static bool IsDebug { get; } = false;

        /// <summary>
        /// With verbose logging the log4net root level is Debug instead of Info.
        /// </summary>
        public static bool IsVerboseLogging { get; } = false;

        public static EnvironmentEnum Branch { get; } = EnvironmentEnum.Production;

        public static bool DoNotShowWaitingFormDevExpress { get; } = false;

        public static bool DoNotShowWaitingFormGalvotor { get; } = false;

        /// <summary>
        /// The SQLite databases are not encrypted: the platform's SQLite has no encryption
        /// (sqlite3_key/sqlite3_rekey), and this is the way the code offers to run without it.
        /// </summary>
        public static bool DoNotUseEncryption { get; } = true;

        /// <summary>
        /// Only read together with <see cref="IsDebug"/>: a debug build then still asks for the
        /// settings unlock.
        /// </summary>
        public static bool RequireSettingsUnlock { get; } = false;

        public static bool LoadPluginsFromSolutionFolder { get; } = false;

        public static bool LoadApplicationsFromSolutionFolder { get; } = false;

        /// <summary>
        /// Contract products run as their own process; the in-process path starts nothing.
        /// </summary>
        public static bool CallOffSiteProgramsOutOfProcess { get; } = true;

        /// <summary>
        /// With parameters the program runs the offline work; with this on it opens the interface
        /// instead.
        /// </summary>
        public static bool StartUIVersionWithParameters { get; } = false;

        public static bool DoNotSynchronizeNews { get; } = false;

        /// <summary>
        /// Offered as the current private key in debug builds only; there is none.
        /// </summary>
        public static string GalvotorInternalDevelopmentPrivateKey { get; } = null;

        /// <summary>
        /// The licence check is always in force: this is false and no setting, file or argument
        /// changes it.
        /// </summary>
        public static bool DisableLicencingCheck { get; } = false;
    }
}
