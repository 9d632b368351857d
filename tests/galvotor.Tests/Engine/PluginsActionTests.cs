/*
 * These tests run the example plugin's import and export actions against the seeded contract, as
 * the engine runs licensed actions. Each test opens the contract with its products synced and
 * loads the plugin. The actions get session actions through SessionHelper.CreateAction, and they
 * run either directly with Execute or through AutoExecuteDatabaseSession for the seeded workflow.
 * The import reads a SQLite source made by CreateSource into the contract database as
 * DebtorOpenItem rows. The export writes openitems.csv into a disk folder.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Common.Objects.Profile;
using galvotor.Common.Profile.ProfileObjectTypes;
using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.SQLite;
using galvotor.OffSite.Objects.ActionExecution;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Tests.Portal;
using PortalServer.Store;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The stand-in plugin's actions behind the licence check: the portal stand-in refuses every
    /// licence, so the engine creates no session action for them; here each action gets its session
    /// action and runs as the engine runs a licensed one (SessionHelper.CreateAction, then
    /// IBaseAction.Execute, or the contract's workflow run AutoExecuteDatabaseSession).
    /// </summary>
    [Collection("Portal")]
    public class PluginsActionTests
    {
        readonly PortalFixture portal;

        /// <summary>
        /// xUnit supplies the PortalFixture shared by the "Portal" collection, so the portal is
        /// running before any test here opens the contract.
        /// </summary>
        public PluginsActionTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        /// <summary>
        /// Single throws if the plugin has no child of type T or more than one.
        /// </summary>
        static T Child<T>(IPlugin plugin)
        {
            return plugin.GetChildren().OfType<T>().Single();
        }

        /// <summary>
        /// The session action is keyed by the action's fully qualified type name and Id. The direct
        /// tests pass it to Execute, while RunTheWorkflow discards the result and relies only on
        /// the call.
        /// </summary>
        static ISessionAction SessionActionFor(IContractService contractService, IBaseAction action, OffSiteSessionActionClassificationEnum classification)
        {
            return SessionHelper.CreateAction(contractService, classification, AssemblyFunctions.GetFullyQualifiedName(action.GetType()), action.Id, null);
        }

        /// <summary>A source system: a SQLite database with the table the import action queries.</summary>
        static string CreateSource()
        {
            // A GUID in the folder name keeps each call's source database apart.
            string folder = Path.Combine(Path.GetTempPath(), "plugins-source-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "source.db");
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // OI-2 is inserted before OI-1, so the export's sort by Code is exercised.
                    // OI-3's Amount (75) differs from its OpenAmount (25), so swapped columns
                    // would show, and CN-1 checks negative amounts.
                    command.CommandText =
                        "CREATE TABLE OpenItems (Code TEXT, DebtorCode TEXT, InvoiceNumber TEXT, InvoiceDate TEXT, Currency TEXT, Amount NUMERIC, OpenAmount NUMERIC);" +
                        "INSERT INTO OpenItems VALUES ('OI-2', 'D1', 'CN-1', '2024-01-07', 'EUR', -40, -40);" +
                        "INSERT INTO OpenItems VALUES ('OI-1', 'D1', 'INV-1', '2024-01-05', 'EUR', 100.5, 100.5);" +
                        "INSERT INTO OpenItems VALUES ('OI-3', 'D2', 'INV-2', '2024-02-01', 'USD', 75, 25);";
                    command.ExecuteNonQuery();
                }
            }
            return file;
        }

        static void UseSource(IImportAction import, string file)
        {
            // SourceConnection is read by name through reflection. If the plugin renames it,
            // GetProperty returns null and this line throws.
            var connection = (DataConnectionConfigItem)import.GetType().GetProperty("SourceConnection").GetValue(import);
            connection.DataConnectionType = DataConnectionTypeEnum.SQLite;
            // The provider type is given as a fully qualified name together with the SQLite
            // connection type.
            connection.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(typeof(SQLiteConnectionDataProvider));
            connection.SetConnectionString("Data Source=" + file, null);
        }

        /// <summary>
        /// Runs the contract's workflow (the portal's seeded one) with the plugin's actions given
        /// their session actions, as the engine gives them to licensed actions, after the user saved
        /// a disk profile for the contract.
        /// </summary>
        static ActionExecutionResultWrapper RunTheWorkflow(OpenedContract contract, string source, string destination)
        {
            IContractService contractService = contract.ContractService;
            PluginsLoadTests.LoadExamplePlugin(contract);
            // The disk profile's destination and the export action's DestinationFolder are set to
            // the same folder.
            ProfileWrapper profile = contractService.ProfileService.GetDefaultProfile(OpenedContract.ContractId, typeof(DiskTransferSettings));
            profile.DisplayName = "Delivery";
            ((DiskTransferSettings)profile.ProfileObject).DestinationFolder = destination;
            contractService.ProfileService.SaveProfile(profile);
            // The database session for the seeded workflow is created before the actions are given
            // their session actions.
            contractService.CreateOrUpdateDatabaseSessionForWorkflow(PortalSeed.WorkflowId.ToString());

            // The plugin is picked out by full type name. Single fails if it was not loaded, or
            // was loaded twice.
            IPlugin plugin = contractService.PluginManager.Plugins.Single(p => p.GetType().FullName == PortalSeed.PluginTypeName);
            IImportAction import = Child<IImportAction>(plugin);
            IExportAction export = Child<IExportAction>(plugin);
            UseSource(import, source);
            ((ConfigItemBase<string>)export.GetType().GetProperty("DestinationFolder").GetValue(export)).Value = destination;
            SessionActionFor(contractService, import, OffSiteSessionActionClassificationEnum.Import);
            SessionActionFor(contractService, export, OffSiteSessionActionClassificationEnum.Export);
            // One call runs the workflow's actions, and the returned wrapper collects success and
            // errors.
            return contractService.AutoExecuteDatabaseSession();
        }

        [Fact]
        public void TheWorkflowRunImportsTheSourceRowsAndTransfersTheirExportFileToTheDiskFolder()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                // The destination folder is not created here, so the run itself must create it.
                string destination = Path.Combine(Path.GetTempPath(), "plugins-delivery-" + Guid.NewGuid().ToString("N"));
                // As synced, the contract imports only the fields that the session's actions use.
                Assert.False(contract.ContractService.GetOffSiteSettings().ImportAllFields.Value);

                ActionExecutionResultWrapper result = RunTheWorkflow(contract, CreateSource(), destination);

                // The error messages, in English, become the assertion's message, so a failure
                // shows why the run failed.
                Assert.True(result.IsSuccessful, result.GetErrorMessages().GetString("en"));
                Assert.Equal(3, contract.ContractService.ContractDatabase.Session().GetTable<DebtorOpenItem>().Count());
                // The header uses the export's own column names. Rows come out sorted by Code
                // whatever the source order, amounts are written as 100.5 and -40, and every line
                // ends with "\n".
                Assert.Equal("Code;Debtor;Invoice;Currency;Amount;OpenAmount\nOI-1;D1;INV-1;EUR;100.5;100.5\nOI-2;D1;CN-1;EUR;-40;-40\nOI-3;D2;INV-2;USD;75;25\n",
                    File.ReadAllText(Path.Combine(destination, "openitems.csv")));
            }
        }

        /// <summary>A failing import ends the run (it is not run again and again) with its error.</summary>
        [Fact]
        public void AMissingSourceTableEndsTheWorkflowRunWithItsError()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                // No file exists at this path. As the expected error shows, the query finds an
                // empty database without OpenItems.
                string source = Path.Combine(Path.GetTempPath(), "plugins-empty-" + Guid.NewGuid().ToString("N") + ".db");
                string destination = Path.Combine(Path.GetTempPath(), "plugins-delivery-" + Guid.NewGuid().ToString("N"));

                // The run is on its own task with a two-minute limit, so a run that does not end
                // fails the test rather than hanging it.
                var run = System.Threading.Tasks.Task.Run(() => RunTheWorkflow(contract, source, destination));

                Assert.True(run.Wait(TimeSpan.FromMinutes(2)), "the run did not end");
                Assert.False(run.Result.IsSuccessful);
                Assert.Contains("no such table: OpenItems", run.Result.GetErrorMessages().GetString("en"));
                // The failed import stops the run before the export, so the destination folder is
                // never created.
                Assert.False(Directory.Exists(destination));
            }
        }

        [Fact]
        public void TheImportActionStoresTheRowsOfItsSourceQueryInTheContractDatabase()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                IContractService contractService = contract.ContractService;
                // LoadExamplePlugin returns the plugin, whose only IImportAction child is run here
                // on its own.
                IImportAction import = Child<IImportAction>(PluginsLoadTests.LoadExamplePlugin(contract));
                UseSource(import, CreateSource());
                // Every mapped field is imported, not only those the contract's other actions use.
                contractService.GetOffSiteSettings().ImportAllFields.Value = true;

                import.Execute(SessionActionFor(contractService, import, OffSiteSessionActionClassificationEnum.Import));

                // Rows are fetched with ToList first and then sorted in memory by Code, so index 2
                // is OI-3.
                var items = contractService.ContractDatabase.Session().GetTable<DebtorOpenItem>().ToList().OrderBy(i => i.Code).ToList();
                Assert.Equal(new[] { "OI-1", "OI-2", "OI-3" }, items.Select(i => i.Code));
                Assert.Equal(new[] { "D1", "D1", "D2" }, items.Select(i => i.DebtorCode));
                Assert.Equal(new[] { "INV-1", "CN-1", "INV-2" }, items.Select(i => i.InvoiceNumber));
                // The source's Currency, Amount and OpenAmount land in FCCurrencyCode,
                // OriginalAmountFC and OpenAmountFC, and NUMERIC values read back as decimal.
                Assert.Equal(new[] { "EUR", "EUR", "USD" }, items.Select(i => i.FCCurrencyCode));
                Assert.Equal(new decimal?[] { 100.5m, -40m, 75m }, items.Select(i => i.OriginalAmountFC));
                Assert.Equal(new decimal?[] { 100.5m, -40m, 25m }, items.Select(i => i.OpenAmountFC));
                // OI-3's invoice date, stored as text in the source, is read into a DateTime.
                Assert.Equal(new DateTime(2024, 2, 1), items[2].InvoiceDate);
            }
        }

        [Fact]
        public void TheExportActionWritesItsFileAndTransfersItToTheDiskFolder()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                IContractService contractService = contract.ContractService;
                IExportAction export = Child<IExportAction>(PluginsLoadTests.LoadExamplePlugin(contract));
                var session = contractService.ContractDatabase.Session();
                // The rows go in with OI-2 first, so the sorted output in the file cannot come
                // from insertion order.
                session.InsertEntity(new DebtorOpenItem { Code = "OI-2", DebtorCode = "D1", InvoiceNumber = "CN-1", FCCurrencyCode = "EUR", OriginalAmountFC = -40m, OpenAmountFC = -40m });
                session.InsertEntity(new DebtorOpenItem { Code = "OI-1", DebtorCode = "D1", InvoiceNumber = "INV-1", FCCurrencyCode = "EUR", OriginalAmountFC = 100.5m, OpenAmountFC = 100.5m });
                string destination = Path.Combine(Path.GetTempPath(), "plugins-delivery-" + Guid.NewGuid().ToString("N"));
                ((ConfigItemBase<string>)export.GetType().GetProperty("DestinationFolder").GetValue(export)).Value = destination;

                // Only the two inserted rows exist, so the file holds the header and two lines.
                export.Execute(SessionActionFor(contractService, export, OffSiteSessionActionClassificationEnum.Export));

                Assert.Equal("Code;Debtor;Invoice;Currency;Amount;OpenAmount\nOI-1;D1;INV-1;EUR;100.5;100.5\nOI-2;D1;CN-1;EUR;-40;-40\n",
                    File.ReadAllText(Path.Combine(destination, "openitems.csv")));
            }
        }
    }
}
