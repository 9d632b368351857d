using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using galvotor.OffSite.Application;
using galvotor.Tests.Portal;

namespace galvotor.Tests.App
{
    /// <summary>
    /// The program (App.exe) as its own process, in a folder of its own: the program's libraries
    /// are linked from the build output, App.exe and its version file are copies and its .config
    /// points at the portal stand-in of the tests.
    /// </summary>
    sealed class AppProcess : IDisposable
    {
        public readonly DirectoryInfo Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "app-folder-" + Guid.NewGuid().ToString("N")));

        public AppProcess(PortalFixture portal)
        {
            string build = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            foreach (string entry in Directory.EnumerateFileSystemEntries(build))
            {
                string name = Path.GetFileName(entry);
                // Not the tests, nor what the program writes into its folder.
                if (name.StartsWith("galvotor.Tests") || name.StartsWith("xunit") || name == "version.json" || name == "App.exe.config" || name == "docs" || name == "lib")
                {
                    continue;
                }
                // Mono takes a linked program's folder and .config from the link's target.
                if (name == "App.exe")
                {
                    File.Copy(entry, Path.Combine(Folder.FullName, name));
                    continue;
                }
                Run("ln", "-s \"" + entry + "\" \"" + Path.Combine(Folder.FullName, name) + "\"", 10000);
            }
            File.Copy(Path.Combine(build, "version.json"), Path.Combine(Folder.FullName, "version.json"));
            string config = File.ReadAllText(Path.Combine(build, "App.exe.config"));
            File.WriteAllText(Path.Combine(Folder.FullName, "App.exe.config"), PointAt(config, portal));
        }

        /// <summary>The exe's .config with the portal address of the test portal.</summary>
        public static string PointAt(string config, PortalFixture portal)
        {
            config = Regex.Replace(config, "(key=\"PortalApiLocation\" value=\")[^\"]*", "${1}" + portal.Host);
            return Regex.Replace(config, "(key=\"PortalApiPort\" value=\")[^\"]*", "${1}" + portal.Port);
        }

        /// <summary>Runs App.exe with the arguments and gives its exit code.</summary>
        public int Start(string arguments, int milliseconds = 120000)
        {
            return Run("mono", "\"" + Path.Combine(Folder.FullName, "App.exe") + "\" " + arguments, milliseconds);
        }

        static int Run(string fileName, string arguments, int milliseconds)
        {
            var info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false };
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(milliseconds))
                {
                    process.Kill();
                    throw new TimeoutException(fileName + " " + arguments);
                }
                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            Folder.Delete(true);
        }
    }
}
