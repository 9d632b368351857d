using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using galvotor.Library.FileHandlers;
using galvotor.Library.WcfClientManager;
using galvotor.Library.WebEnvironment;
using PortalServer;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Portal
{
    [CollectionDefinition("Portal")]
    public class PortalCollection : ICollectionFixture<PortalFixture>
    {
    }

    /// <summary>
    /// Runs the portal stand-in (stubs/PortalServer) in this process on a free local port over a
    /// fresh data folder (seeded on start), and points the program's portal settings at it. The
    /// host name the program uses comes from PORTAL_TEST_HOST (default localhost).
    /// </summary>
    public sealed class PortalFixture : IDisposable
    {
        public readonly string Host = Environment.GetEnvironmentVariable("PORTAL_TEST_HOST") ?? "localhost";
        public readonly PortalHost Portal = new PortalHost();
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "portal-tests-" + Guid.NewGuid().ToString("N"));

        public PortalFixture()
        {
            Portal.Start(int.Parse(FreePort()), dataFolder);

            // Only location and port are set: the binding stays the settings' default.
            GalvotorPortalSettings.PortalApiLocation = Host;
            GalvotorPortalSettings.PortalApiPort = Port;
            ProxyManager.ClearCache();
        }

        public string Port
        {
            get { return Portal.Port.ToString(); }
        }

        public PortalStore Store
        {
            get { return Portal.Store; }
        }

        /// <summary>The files of the seeded program product.</summary>
        public FileHash[] ProgramFiles
        {
            get { return Store.State.Product(PortalSeed.ProgramProductName).Builds.Single().Files.ToArray(); }
        }

        /// <summary>How many files the portal's service (ISystemService or IDownloadService) handed out.</summary>
        public int Downloads(string service)
        {
            return Store.ReceivedFor(service + ".GetSpecificFile").Length;
        }

        /// <summary>A local port on which nothing listens.</summary>
        public static string FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }

        public void Dispose()
        {
            Portal.Stop();
            ProxyManager.ClearCache();
            Directory.Delete(dataFolder, true);
        }
    }
}
