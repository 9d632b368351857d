/*
 * Launches the first ISL.exe found anywhere under the off-site starter folder, with no arguments.
 * Nothing happens when the folder is missing or holds no such file.
 */
using galvotor.Library.OffSiteEnvironment;
using System.Diagnostics;
using System.Linq;

namespace galvotor.Common.Tools
{
    public static class ISLClient
    {
        public static void StartIslClient()
        {
            if (GalvotorFolders.OffSiteStarterFolder.Exists)
            {
                var files = GalvotorFolders.OffSiteStarterFolder.GetFiles("ISL.exe", System.IO.SearchOption.AllDirectories);
                if (files.Any())
                {
                    Process process = new Process();
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.Arguments = null;
                    startInfo.FileName = files[0].FullName;
                    process.StartInfo = startInfo;
                    // The started process is neither awaited nor kept, so the caller gets no
                    // handle to it.
                    process.Start();
                }
            }
        }
    }
}
