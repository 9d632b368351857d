using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Account.Enums;
using galvotor.Common.Tools.Helpers;
using galvotor.Common.WCFClients;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.FileHandlers;
using galvotor.Library.Mapping;
using galvotor.Library.OffSiteEnvironment;
using galvotor.Library.ProductUpdater;
using galvotor.OffSite.Objects.Collections;
using galvotor.OffSite.Objects.OffSite.Mapping;
using galvotor.OffSite.ServiceLayer.Interfaces;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.Tests.Portal;
using Newtonsoft.Json;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The contract's plugin product (stubs/ExamplePlugin, which the portal stand-in delivers) is
    /// installed into its product folder and loaded from there, as the program does before it runs
    /// a workflow. The test code uses the plugin only through the program's interfaces, so its
    /// assembly is the one loaded from the product folder.
    /// </summary>
    [Collection("Portal")]
    public class PluginsLoadTests
    {
        readonly PortalFixture portal;

        public PluginsLoadTests(PortalFixture portal)
        {
            this.portal = portal;
            Assert.True(new SystemClient().IsServiceOnline(true));
        }

        /// <summary>
        /// Installs the contract's plugin product from the portal into its product folder, as the
        /// starter's UpdateSoftwareForContract installs the contract's products before it starts
        /// the product (only the plugin product here: the program product would go into the folder
        /// of the running program, the test runner's), then loads the contract's plugins.
        /// </summary>
        public static IPlugin LoadExamplePlugin(OpenedContract contract)
        {
            var accountDatabase = contract.AccountService.AccountDatabase.Session();
            OfflineProductVersion plugin = accountDatabase.GetTable<OfflineProductVersion>().ToList()
                .Single(v => v.ProductType == ProductTypeEnum.Plugin && v.Version == PortalSeed.ContractVersion);
            plugin.Files = JsonConvert.DeserializeObject<List<FileHash>>(accountDatabase.GetTable<OfflineProductVersionContent>().ToList().Single(c => c.Id == plugin.Id).ContentJson);
            var accountFolder = new DirectoryInfo(contract.AccountService.AccountDatabasePath);
            ProductUpdater.UpdateBasedOnProducts(new[] { plugin }, new SystemClient(true, null, null, null), new List<DirectoryInfo> { accountFolder }, accountFolder, false, EnvironmentEnum.Production);

            contract.ContractService.LoadPlugins(null);
            return contract.ContractService.PluginManager.Plugins.Single(p => p.GetType().FullName == PortalSeed.PluginTypeName);
        }

        [Fact]
        public void LoadPluginsLoadsThePluginProductFromItsProductFolder()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                IPlugin plugin = LoadExamplePlugin(contract);

                OffSiteContractProductConfigCollection product = contract.ContractService.OffSiteContractConfigCollection.ContractProductConfigs
                    .Single(c => c.OfflineProductVersion.ProductType == ProductTypeEnum.Plugin);
                string productFolder = PluginHelper.GetPluginDir(product.OfflineProductVersion, contract.ContractService.OffSiteContractConfigCollection.Contract.Version);
                Assert.Equal(Path.GetFullPath(Path.Combine(productFolder, "galvotor.Plugins.Example.dll")), Path.GetFullPath(plugin.GetType().Assembly.Location));

                // The loader hands the plugin the contract's services and its product config; the
                // config sync creates its two actions under it.
                Assert.Same(contract.ContractService, plugin.Context.ContractService);
                Assert.Same(product, plugin.ContractProductConfig);
                Assert.Equal(new[] { PortalSeed.PluginExportActionTypeName, PortalSeed.PluginImportActionTypeName },
                    plugin.GetChildren().OfType<IBaseAction>().Select(a => a.GetType().FullName).OrderBy(n => n));
                Assert.All(plugin.GetChildren(), a => Assert.Same(plugin, a.Parent));

                // A subtask with a file list registers, and registers again with the same list.
                var registration = contract.ContractService.MappingRegistrationService;
                var files = new List<FileListWithType> { new FileListWithType { PropertyName = "OpenItems" } };
                registration.RegisterActionSubTask(plugin.Id, typeof(object), "Files", null, files, false, null);
                registration.RegisterActionSubTask(plugin.Id, typeof(object), "Files", null, files, false, null);
                Assert.Same(files, registration.ActionSubTasks.Single(s => s.ActionSubTaskId == "Files").FileList);

                // A mapping container linked to an action has as its root the one registered for
                // the plugin with the same link, as the template selection registers them.
                var actions = plugin.GetChildren().OfType<IBaseAction>().ToList();
                MappingContainer linkedRoot = registration.MappingContainerContext.CreateMappingContainer("linked-root", MappingContainerTypeEnum.CommonOutput);
                registration.RegisterMappingContainer(plugin.Id, plugin.Id, linkedRoot.Name, linkedRoot, plugin.Id, actions[1].Id, OffSiteMappingTypeEnum.Custom);
                registration.RegisterMappingContainer(plugin.Id, actions[0].Id, "linked", registration.MappingContainerContext.CreateMappingContainer("linked", MappingContainerTypeEnum.CommonOutput), plugin.Id, actions[1].Id, OffSiteMappingTypeEnum.Custom);
                Assert.Same(linkedRoot, registration.GetRootMappingContainer(registration.MappingContainers.Single(h => h.Name == "linked")));
            }
        }
    }
}
