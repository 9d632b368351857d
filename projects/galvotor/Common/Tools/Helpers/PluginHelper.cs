/*
 * Works out the folder that a plugin's assembly is loaded from. A global setting picks one of two
 * folders: a build-output folder beside the running assembly, used for debugging, or a local
 * install folder keyed by version number and assembly name.
 */
using galvotor.Common.Objects.Account;
using galvotor.Library.OffSiteEnvironment;
using System.IO;
using System.Reflection;

namespace galvotor.Common.Tools.Helpers
{
    public static class PluginHelper
    {
        public static string GetPluginDir(OfflineProductVersion pluginDefinition, long version)
        {
            string pluginAssemblyDir = null;
            if (GalvotorSettings.LoadPluginsFromSolutionFolder)
            {
                pluginAssemblyDir = GetPluginDirDebugging(pluginDefinition);
            }
            else
            {
                pluginAssemblyDir = GetPluginDirLocal(pluginDefinition, version);
            }
            return pluginAssemblyDir;
        }

        public static string GetPluginDirLocal(OfflineProductVersion pluginDefinition, long version)
        {
            // For example, version 12 gives <local root folder>/12/<assembly name>.
            return Path.Combine(GetPluginBaseDir(), version.ToString(), pluginDefinition.AssemblyName);
        }

        public static string GetPluginBaseDir()
        {
            return GalvotorFolders.LocalRootFolder.FullName;
        }

        public static string GetPluginDirDebugging(OfflineProductVersion pluginDefinition)
        {
            string productFolder;
            // The substring tests are case-sensitive and run in order, so a name containing both
            // "vcm" and "vbw" maps to "CCM". A name matching neither falls back to "IP".
            if (pluginDefinition.AssemblyName.Contains("vcm"))
            {
                productFolder = "CCM";
            }
            else if (pluginDefinition.AssemblyName.Contains("vbw"))
            {
                productFolder = "ZEM";
            }
            else
            {
                productFolder = "IP";
            }

            // Builds <folder of executing assembly>/Plugins/<product folder>/<assembly
            // name>/Debug.
            return Path.Combine(
                Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "Plugins",
                productFolder,
                pluginDefinition.AssemblyName,
                "Debug"
            );
        }
    }
}
