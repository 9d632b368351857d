/*
 * Works out the portal API's binding, host, port and URL, and which environment the portal
 * connection targets. In debug, the first read of any property runs a one-time loader that fills
 * every field from the first active portal selection file. Outside debug, and for any field still
 * null after loading, each getter falls back to the branch in the version file beside the
 * executing assembly. Only the binding getter records the environment, so ConnectionEnvironment
 * reads the binding to fill it. Setters store values directly, but a debug loader that has not yet
 * run overwrites binding, host and port when it does.
 */
using galvotor.Library;
using galvotor.Library.DebugFileSettings;
using galvotor.Library.OffSiteEnvironment;
using System.Security.Principal;
using System.IO;
using System.Reflection;

namespace galvotor.Library.WebEnvironment
{
    public static class GalvotorPortalSettings
    {
        /// <summary>
        /// Stays null until the debug loader or the binding lookup sets it; ConnectionEnvironment
        /// depends on one of them having run.
        /// </summary>
        private static EnvironmentEnum? _connectionEnvironment = null;
        /// <summary>
        /// Marks that the debug loader has run, so the selection files are checked only once.
        /// </summary>
        private static bool SettingsLoaded = false;
        /// <summary>
        /// Null means not yet resolved: each getter below does its fallback lookup only while its
        /// field is null.
        /// </summary>
        private static string _connectPortalOnlineApiBinding = null;
        private static string _connectPortalOnlineApiLocation = null;
        private static string _connectPortalOnlineApiPort = null;
        /// <summary>
        /// These four flags are set only by the debug loader, so outside debug they stay false.
        /// </summary>
        private static bool _connectPortalOnlineProduction = false;
        private static bool _connectPortalOnlineTest = false;
        private static bool _connectPortalOnlineLocal = false;
        private static bool _connectPortalOnlineCore = false;
        private static void _LoadDebugSettings()
        {
            // Unlike the database loader, this one does not check for values already set. It runs
            // on the first debug read and overwrites binding, host and port in whichever branch
            // matches.
            if (GalvotorSettings.IsDebug && !SettingsLoaded)
            {
                // Files are checked in the order local, dev, core, test, production, and the first
                // active one decides every field.
                if (DebugFiles.IsActive(DebugFiles.PortalConnectionFiles.ConnectPortalOnlineLocalFile))
                {
                    _connectPortalOnlineLocal = true;
                    _connectionEnvironment = EnvironmentEnum.Local;
                    if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        _connectPortalOnlineApiPort = "";
                        _connectPortalOnlineApiLocation = "localhost";
                    }
                    else
                    {
                        _connectPortalOnlineApiPort = "";
                        _connectPortalOnlineApiLocation = "localhost";
                    }
                    _connectPortalOnlineApiBinding = @"HTTP";

                }
                else if (DebugFiles.IsActive(DebugFiles.PortalConnectionFiles.ConnectPortalOnlineDevFile))
                {
                    // The dev selection maps to the Unstable environment and raises the test flag;
                    // there is no separate dev flag.
                    _connectionEnvironment = EnvironmentEnum.Unstable;
                    _connectPortalOnlineTest = true;
                    _connectPortalOnlineApiPort = "";
                    _connectPortalOnlineApiLocation = @"portal.cdev.example";
                    _connectPortalOnlineApiBinding = @"HTTP";
                }

                else if (DebugFiles.IsActive(DebugFiles.PortalConnectionFiles.ConnectPortalOnlineCoreFile))
                {
                    _connectionEnvironment = EnvironmentEnum.Core;
                    _connectPortalOnlineCore = true;
                    _connectPortalOnlineApiPort = "";
                    _connectPortalOnlineApiLocation = @"portal.core-deployment.example";
                    _connectPortalOnlineApiBinding = @"HTTP";
                }
                else if (DebugFiles.IsActive(DebugFiles.PortalConnectionFiles.ConnectPortalOnlineTestFile))
                {
                    _connectionEnvironment = EnvironmentEnum.Test;
                    _connectPortalOnlineTest = true;
                    _connectPortalOnlineApiPort = "";
                    _connectPortalOnlineApiLocation = @"portal.api.test.example";
                    _connectPortalOnlineApiBinding = @"HTTP";
                }
                else if (DebugFiles.IsActive(DebugFiles.PortalConnectionFiles.ConnectPortalOnlineProductionFile))
                {
                    _connectionEnvironment = EnvironmentEnum.Production;
                    _connectPortalOnlineProduction = true;
                    _connectPortalOnlineApiPort = "";
                    _connectPortalOnlineApiLocation = @"portal.example";
                    _connectPortalOnlineApiBinding = @"HTTP";
                }
                else
                {
                    // With no active file, the environment is Local but the local flag stays
                    // false, unlike the explicit local selection above.
                    _connectionEnvironment = EnvironmentEnum.Local;
                    if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                    {
                        _connectPortalOnlineApiPort = "";
                        _connectPortalOnlineApiLocation = "localhost";
                    }
                    else
                    {
                        _connectPortalOnlineApiPort = "";
                        _connectPortalOnlineApiLocation = "localhost";
                    }
                    _connectPortalOnlineApiBinding = @"HTTP";
                }
                SettingsLoaded = true;
            }
        }
        /// <summary>
        /// Reading PortalApiBinding is what fills the environment, through the debug load or the
        /// branch lookup. An assigned binding is set aside for that read and put back afterwards.
        /// </summary>
        public static EnvironmentEnum ConnectionEnvironment { get { if (!_connectionEnvironment.HasValue) { var saved = _connectPortalOnlineApiBinding; _connectPortalOnlineApiBinding = null; var ab = PortalApiBinding; if (saved != null) { _connectPortalOnlineApiBinding = saved; } } return _connectionEnvironment.Value; } }
        /// <summary>
        /// In debug, reading any flag can trigger the loader, which also fills binding, host, port
        /// and environment.
        /// </summary>
        public static bool ConnectPortalOnlineProduction { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectPortalOnlineProduction; } }
        public static bool ConnectPortalOnlineTest { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectPortalOnlineTest; } }
        public static bool ConnectPortalLocal { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectPortalOnlineLocal; } }
        public static bool ConnectPortalOnlineCore { get { if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); } return _connectPortalOnlineCore; } }
        /// <summary>
        /// Every path yields HTTP. What differs is the environment recorded as a side effect, which
        /// is the only way ConnectionEnvironment gets filled outside the debug loader.
        /// </summary>
        public static string PortalApiBinding
        {
            get
            {
                if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); }
                if (_connectPortalOnlineApiBinding == null)
                {
                    // The version file is looked up in the directory that holds the executing
                    // assembly, and its Branch chooses the environment; any branch not listed
                    // falls to Local.
                    var versionInfo = VersionFile.GetVersionInfoFromDirectory(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory);
                    if (versionInfo.Branch == EnvironmentEnum.Production)
                    {
                        _connectPortalOnlineApiBinding = @"HTTP";
                        _connectionEnvironment = EnvironmentEnum.Production;
                    }
                    else if (versionInfo.Branch == EnvironmentEnum.Core)
                    {
                        _connectPortalOnlineApiBinding = @"HTTP";
                        _connectionEnvironment = EnvironmentEnum.Core;
                    }
                    else if (versionInfo.Branch == EnvironmentEnum.Test)
                    {
                        _connectPortalOnlineApiBinding = @"HTTP";
                        _connectionEnvironment = EnvironmentEnum.Test;
                    }
                    else if (versionInfo.Branch == EnvironmentEnum.Unstable)
                    {
                        _connectPortalOnlineApiBinding = @"HTTP";
                        _connectionEnvironment = EnvironmentEnum.Unstable;
                    }
                    else
                    {
                        _connectPortalOnlineApiBinding = @"HTTP";
                        _connectionEnvironment = EnvironmentEnum.Local;
                    }
                }
                return _connectPortalOnlineApiBinding;
            }
            set { _connectPortalOnlineApiBinding = value; }
        }
        public static string PortalApiLocation
        {
            get
            {
                if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); }
                if (_connectPortalOnlineApiLocation == null)
                {
                    // Each getter reads the version file on its own, so a first URL read with all
                    // fields null reads it three times.
                    var versionInfo = VersionFile.GetVersionInfoFromDirectory(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory);
                    if (versionInfo.Branch == EnvironmentEnum.Production)
                        _connectPortalOnlineApiLocation = @"portal.example";
                    else if (versionInfo.Branch == EnvironmentEnum.Test)
                        _connectPortalOnlineApiLocation = @"portal.api.test.example";
                    else if (versionInfo.Branch == EnvironmentEnum.Unstable)
                        _connectPortalOnlineApiLocation = @"portal.cdev.example";
                    else if (versionInfo.Branch == EnvironmentEnum.Core)
                        _connectPortalOnlineApiLocation = @"portal.core-deployment.example";
                    else if (new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator))
                        _connectPortalOnlineApiLocation = "127.0.0.1";
                    else
                        _connectPortalOnlineApiLocation = "localhost";
                }
                return _connectPortalOnlineApiLocation;
            }
            set { _connectPortalOnlineApiLocation = value; }
        }
        public static string PortalApiPort
        {
            get
            {
                if (GalvotorSettings.IsDebug) { _LoadDebugSettings(); }
                // Only a null field triggers the lookup; an empty string set through the setter or
                // the loader is kept as is.
                if (_connectPortalOnlineApiPort == null)
                {
                    var versionInfo = VersionFile.GetVersionInfoFromDirectory(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory);
                    if (versionInfo.Branch == EnvironmentEnum.Production)
                        _connectPortalOnlineApiPort = "";
                    else if (versionInfo.Branch == EnvironmentEnum.Core)
                        _connectPortalOnlineApiPort = "";
                    else if (versionInfo.Branch == EnvironmentEnum.Unstable)
                        _connectPortalOnlineApiPort = "";
                    else if (versionInfo.Branch == EnvironmentEnum.Test)
                        _connectPortalOnlineApiPort = "";
                    else
                        _connectPortalOnlineApiPort = "";
                }
                return _connectPortalOnlineApiPort;
            }
            set { _connectPortalOnlineApiPort = value; }
        }
        public static string PortalApiUrl { get { return string.Format(@"{0}://{1}:{2}", PortalApiBinding.ToLower(), PortalApiLocation, PortalApiPort); } }
    }
}
