/*
 * Checks UploadAndRetrieveConfiguration of the contract-level SynchronizationClient against the
 * shared portal. One config tree with one item is uploaded, and the configuration that comes back
 * must hold both with their values unchanged. A second call with nothing to upload must still
 * return the item. An unknown contract id must raise the portal's message as an Exception.
 */
using System;
using System.Linq;
using galvotor.Library.ConfigItems.Config;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite;
using galvotor.OffSite.WCFClients;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Portal
{
    [Collection("Portal")]
    public class ContractSynchronizationTests
    {
        readonly PortalFixture portal;

        public ContractSynchronizationTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        [Fact]
        public void TheContractLevelClientUploadsAConfigurationAndRetrievesIt()
        {
            var contractId = PortalSeed.ContractId;
            var tree = new OffSiteConfigTree { ObjectName = "ExamplePlugin", PropertyName = "Settings", ContractId = contractId.ToString(), ConfigItemContainerName = "Example settings", PropertyPath = "Settings" };
            // The item is tied to its tree through OffSiteConfigTreeId, and Content holds the
            // value together with its own quotes.
            var item = new OffSiteConfigItem { PropertyName = "Folder", PropertyPath = "Settings.Folder", ConfigItemType = ConfigItemTypeEnum.String, ContractId = contractId.ToString(), OffSiteConfigTreeId = tree.Id, Content = "\"/data/in\"" };
            var upload = new ConfigurationWrapper();
            upload.ConfigTrees.Add(tree);
            upload.ConfigItems.Add(item);
            // Both calls use the same point in time, so the second request asks from the same
            // moment as the first.
            var before = DateTimeOffset.UtcNow.AddMinutes(-1);

            var result = new SynchronizationClient().UploadAndRetrieveConfiguration(contractId, before, upload);

            Assert.True(result.IsSuccessful);
            // Results are filtered by Id because other records for the same contract may already
            // be held in the shared store.
            var storedTree = Assert.Single(result.Result.ConfigTrees.Where(t => t.Id == tree.Id));
            Assert.Equal("Example settings", storedTree.ConfigItemContainerName);
            var storedItem = Assert.Single(result.Result.ConfigItems.Where(i => i.Id == item.Id));
            Assert.Equal(tree.Id, storedItem.OffSiteConfigTreeId);
            Assert.Equal(ConfigItemTypeEnum.String, storedItem.ConfigItemType);
            Assert.Equal("\"/data/in\"", storedItem.Content);

            // A later request with nothing to upload gets the same configuration back from the portal.
            var again = new SynchronizationClient().UploadAndRetrieveConfiguration(contractId, before, null);
            // Passing null instead of a wrapper still returns the stored configuration.
            Assert.Contains(again.Result.ConfigItems, i => i.Id == item.Id && i.Content == "\"/data/in\"");
        }

        [Fact]
        public void AnUnknownContractRaisesThePortalsError()
        {
            var unknown = Guid.NewGuid();
            // An empty wrapper is enough to reach the contract lookup that fails.
            var error = Assert.Throws<Exception>(() => new SynchronizationClient().UploadAndRetrieveConfiguration(unknown, null, new ConfigurationWrapper()));
            Assert.Equal("Unknown contract " + unknown, error.Message);
        }
    }
}
