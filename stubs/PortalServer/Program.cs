// Stand-in of the vendor's portal: `mono PortalServer.exe [port] [data folder]` serves it until
// Ctrl+C. Port and folder default to the appSettings Port and DataFolder of PortalServer.exe.config
// (8733; the folder PortalData beside the exe).
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace PortalServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"] ?? "8733");
            string folder = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["DataFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PortalData");
            }

            var portal = new PortalHost();
            portal.Start(port, folder);
            Console.WriteLine("Portal stand-in on http://" + PortalHost.Host + ":" + port + "/ (ISystemService.svc, ISynchronizationService.svc, IDownloadService.svc, ILanguageService.svc), data in " + portal.Store.Folder.FullName + "; Ctrl+C stops it.");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            portal.Stop();
        }
    }
}
