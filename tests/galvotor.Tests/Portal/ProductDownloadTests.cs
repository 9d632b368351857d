using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.WCFClients;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.Wrappers;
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
            stream.Position = 0;
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public void TheLatestVersionDefinitionAndItsFilesComeFromThePortal()
        {
            var client = new SystemClient();
            Assert.True(client.IsServiceOnline(true));

            DownloadProductDefinitionWrapper definition = client.GetLatestVersionDefinitionForProduct(PortalData.ProductName, EnvironmentEnum.Production);

            Assert.Equal(new[] { "OffSite.exe", "readme.txt" }, definition.FileHashes.Select(f => f.FileName));
            Assert.Equal(PortalData.SecondFileId, definition.FileHashes[1].Id);
            Assert.Equal("docs", definition.FileHashes[1].RelativeLocation);
            foreach (var file in definition.FileHashes)
            {
                Assert.Equal(PortalData.FileContents[file.Id.Value], Read(client.GetSpecificFile(file.Id.Value, new List<HostDefinition>(), EnvironmentEnum.Production)));
            }
        }

        [Fact]
        public void AnAlternateHostServesTheFileInsteadOfThePortal()
        {
            var client = new SystemClient();
            int central = portal.SystemService.CentralDownloads, alternate = portal.DownloadService.Downloads;
            var hosts = new List<HostDefinition> { new HostDefinition { Binding = "HTTP", Host = portal.Host, Port = portal.Port } };

            var content = Read(client.GetSpecificFile(PortalData.FirstFileId, hosts, EnvironmentEnum.Production));

            Assert.Equal(PortalData.FileContents[PortalData.FirstFileId], content);
            Assert.Equal(alternate + 1, portal.DownloadService.Downloads);
            Assert.Equal(central, portal.SystemService.CentralDownloads);
        }

        [Fact]
        public void AnUnreachableAlternateHostLeavesTheDownloadToThePortal()
        {
            var client = new SystemClient();
            Assert.True(client.IsServiceOnline(true));
            int central = portal.SystemService.CentralDownloads;
            var hosts = new List<HostDefinition> { new HostDefinition { Binding = "HTTP", Host = portal.Host, Port = PortalFixture.FreePort() } };

            var content = Read(client.GetSpecificFile(PortalData.SecondFileId, hosts, EnvironmentEnum.Production));

            Assert.Equal(PortalData.FileContents[PortalData.SecondFileId], content);
            Assert.Equal(central + 1, portal.SystemService.CentralDownloads);
        }

        [Fact]
        public void AnUnknownProductRaisesThePortalsError()
        {
            var error = Assert.Throws<Exception>(() => new SystemClient().GetLatestVersionDefinitionForProduct("NoSuchProduct", EnvironmentEnum.Production));
            Assert.Equal("Unknown product NoSuchProduct", error.Message);
        }
    }
}
