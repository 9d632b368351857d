/*
 * Exercises SystemClient against the portal that the shared PortalFixture runs. The tests cover
 * the latest version definition of the seeded program product and its files, and downloads that go
 * through an alternate host or fall back to the portal. They also cover a download that continues
 * while another thread gets the proxy, the link returned for an upload to an alternate host, and
 * the error for an unknown product. File contents are compared byte for byte with the files the
 * portal's store keeps. Per-service counts of GetSpecificFile calls show which service handed a
 * file out; they are read before a download and compared by difference because other tests in the
 * collection also download.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using galvotor.Common.WCFClients;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.WcfClientManager;
using galvotor.Library.Wrappers;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class ProductDownloadTests
    {
        readonly PortalFixture portal;

        public ProductDownloadTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        static byte[] Read(Stream stream)
        {
            // Rewinds first so a stream left at its end still yields every byte; the stream must
            // be seekable.
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        byte[] Content(Guid fileId)
        {
            // The bytes the portal store keeps on disk for the file id, used as the expected
            // content.
            return File.ReadAllBytes(portal.Store.FilePath(fileId));
        }

        [Fact]
        public void TheLatestVersionDefinitionAndItsFilesComeFromThePortal()
        {
            var client = new SystemClient();
            Assert.True(client.IsServiceOnline(true));

            DownloadProductDefinitionWrapper definition = client.GetLatestVersionDefinitionForProduct(PortalSeed.ProgramProductName, EnvironmentEnum.Production);

            // The seeded build lists exactly these two files in this order, and the second one
            // lies under "docs".
            Assert.Equal(new[] { "version.json", "readme.txt" }, definition.FileHashes.Select(f => f.FileName));
            Assert.Equal(portal.ProgramFiles[1].Id, definition.FileHashes[1].Id);
            Assert.Equal("docs", definition.FileHashes[1].RelativeLocation);
            foreach (var file in definition.FileHashes)
            {
                // An empty host list leaves only the portal to serve each file.
                Assert.Equal(Content(file.Id.Value), Read(client.GetSpecificFile(file.Id.Value, new List<HostDefinition>(), EnvironmentEnum.Production)));
            }
        }

        [Fact]
        public void AnAlternateHostServesTheFileInsteadOfThePortal()
        {
            var client = new SystemClient();
            Guid fileId = portal.ProgramFiles[0].Id.Value;
            int central = portal.Downloads("ISystemService"), alternate = portal.Downloads("IDownloadService");
            // The alternate host points at the portal's own host and port, so the IDownloadService
            // in this process answers.
            var hosts = new List<HostDefinition> { new HostDefinition { Binding = "HTTP", Host = portal.Host, Port = portal.Port } };

            var content = Read(client.GetSpecificFile(fileId, hosts, EnvironmentEnum.Production));

            Assert.Equal(Content(fileId), content);
            // One more IDownloadService download and an unchanged ISystemService count show that
            // the alternate host served the file.
            Assert.Equal(alternate + 1, portal.Downloads("IDownloadService"));
            Assert.Equal(central, portal.Downloads("ISystemService"));
        }

        [Fact]
        public void AnUnreachableAlternateHostLeavesTheDownloadToThePortal()
        {
            var client = new SystemClient();
            Assert.True(client.IsServiceOnline(true));
            Guid fileId = portal.ProgramFiles[1].Id.Value;
            int central = portal.Downloads("ISystemService");
            // FreePort returns a port where nothing listens, so the alternate host cannot be
            // reached.
            var hosts = new List<HostDefinition> { new HostDefinition { Binding = "HTTP", Host = portal.Host, Port = PortalFixture.FreePort() } };

            var content = Read(client.GetSpecificFile(fileId, hosts, EnvironmentEnum.Production));

            Assert.Equal(Content(fileId), content);
            // The ISystemService count rises by one, showing the download fell back to the portal.
            Assert.Equal(central + 1, portal.Downloads("ISystemService"));
        }

        [Fact]
        public void ADownloadUnderWayGoesOnWhileAnotherThreadGetsTheProxy()
        {
            Guid fileId = portal.ProgramFiles[0].Id.Value;
            Task<byte[]> download;
            lock (portal.Store)
            {
                // The portal holds the download's reply until the lock is left.
                download = Task.Run(() => Read(new SystemClient().GetSpecificFile(fileId, new List<HostDefinition>(), EnvironmentEnum.Production)));
                // The pause lets the download start and wait on the held reply before the proxy is
                // requested on this thread.
                Thread.Sleep(1000);
                // Gets the system service proxy while the download is still waiting; the download
                // must survive this.
                ProxyManager.GetSystemService();
            }

            // Result blocks until the download ends after the lock is released, and it must return
            // the whole file.
            Assert.Equal(Content(fileId), download.Result);
        }

        [Fact]
        public void AFileUploadedToAnAlternateHostIsLinkedByHostPortAndFileKey()
        {
            // A unique temporary file, deleted in the finally block whether or not the upload
            // succeeds.
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
            File.WriteAllText(file.FullName, "log");
            var fileKey = Guid.NewGuid();
            var hosts = new List<HostDefinition> { new HostDefinition { Binding = "HTTP", Host = portal.Host, Port = portal.Port } };
            try
            {
                var link = new SystemClient().UploadDistributedFile(file, hosts, EnvironmentEnum.Production, fileKey, file.Name);

                Assert.Equal("HTTP://" + portal.Host + ":" + portal.Port + "/Account/GetFile?fileKey=" + fileKey, link);
            }
            finally
            {
                file.Delete();
            }
        }

        [Fact]
        public void AnUnknownProductRaisesThePortalsError()
        {
            // Assert.Throws requires the exact type Exception, not a subclass; the message is the
            // portal's error text passed through unchanged.
            var error = Assert.Throws<Exception>(() => new SystemClient().GetLatestVersionDefinitionForProduct("NoSuchProduct", EnvironmentEnum.Production));
            Assert.Equal("Unknown product NoSuchProduct", error.Message);
        }
    }
}
