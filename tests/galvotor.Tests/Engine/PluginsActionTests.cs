using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using galvotor.CompanyData.Model;
using galvotor.Library.Assemblies;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.SQLite;
using galvotor.OffSite.Objects.OffSite.Enums;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;
using galvotor.OffSite.ServiceLayer.Interfaces.Plugins;
using galvotor.OffSite.ServiceLayer.Session;
using galvotor.Tests.Portal;
using Xunit;

namespace galvotor.Tests.Engine
{
    /// <summary>
    /// The stand-in plugin's actions behind the licence check: the portal stand-in refuses every
    /// licence, so the engine creates no session action for them; here each action gets its session
    /// action and runs as the engine runs a licensed one (SessionHelper.CreateAction, then
    /// IBaseAction.Execute).
    /// </summary>
    [Collection("Portal")]
    public class PluginsActionTests
    {
        readonly PortalFixture portal;

        public PluginsActionTests(PortalFixture portal)
        {
            this.portal = portal;
        }

        static T Child<T>(IPlugin plugin)
        {
            return plugin.GetChildren().OfType<T>().Single();
        }

        static ISessionAction SessionActionFor(IContractService contractService, IBaseAction action, OffSiteSessionActionClassificationEnum classification)
        {
            return SessionHelper.CreateAction(contractService, classification, AssemblyFunctions.GetFullyQualifiedName(action.GetType()), action.Id, null);
        }

        /// <summary>A source system: a SQLite database with the table the import action queries.</summary>
        static string CreateSource()
        {
            string folder = Path.Combine(Path.GetTempPath(), "plugins-source-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "source.db");
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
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

        [Fact]
        public void TheImportActionStoresTheRowsOfItsSourceQueryInTheContractDatabase()
        {
            using (OpenedContract contract = OpenedContract.Open(true))
            {
                IContractService contractService = contract.ContractService;
                IImportAction import = Child<IImportAction>(PluginsLoadTests.LoadExamplePlugin(contract));
                var connection = (DataConnectionConfigItem)import.GetType().GetProperty("SourceConnection").GetValue(import);
                connection.DataConnectionType = DataConnectionTypeEnum.SQLite;
                connection.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(typeof(SQLiteConnectionDataProvider));
                connection.SetConnectionString("Data Source=" + CreateSource(), null);
                // Every mapped field is imported, not only those the contract's other actions use.
                contractService.GetOffSiteSettings().ImportAllFields.Value = true;

                import.Execute(SessionActionFor(contractService, import, OffSiteSessionActionClassificationEnum.Import));

                var items = contractService.ContractDatabase.Session().GetTable<DebtorOpenItem>().ToList().OrderBy(i => i.Code).ToList();
                Assert.Equal(new[] { "OI-1", "OI-2", "OI-3" }, items.Select(i => i.Code));
                Assert.Equal(new[] { "D1", "D1", "D2" }, items.Select(i => i.DebtorCode));
                Assert.Equal(new[] { "INV-1", "CN-1", "INV-2" }, items.Select(i => i.InvoiceNumber));
                Assert.Equal(new[] { "EUR", "EUR", "USD" }, items.Select(i => i.FCCurrencyCode));
                Assert.Equal(new decimal?[] { 100.5m, -40m, 75m }, items.Select(i => i.OriginalAmountFC));
                Assert.Equal(new decimal?[] { 100.5m, -40m, 25m }, items.Select(i => i.OpenAmountFC));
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
                session.InsertEntity(new DebtorOpenItem { Code = "OI-2", DebtorCode = "D1", InvoiceNumber = "CN-1", FCCurrencyCode = "EUR", OriginalAmountFC = -40m, OpenAmountFC = -40m });
                session.InsertEntity(new DebtorOpenItem { Code = "OI-1", DebtorCode = "D1", InvoiceNumber = "INV-1", FCCurrencyCode = "EUR", OriginalAmountFC = 100.5m, OpenAmountFC = 100.5m });
                string destination = Path.Combine(Path.GetTempPath(), "plugins-delivery-" + Guid.NewGuid().ToString("N"));
                ((ConfigItemBase<string>)export.GetType().GetProperty("DestinationFolder").GetValue(export)).Value = destination;

                export.Execute(SessionActionFor(contractService, export, OffSiteSessionActionClassificationEnum.Export));

                Assert.Equal("Code;Debtor;Invoice;Currency;Amount;OpenAmount\nOI-1;D1;INV-1;EUR;100.5;100.5\nOI-2;D1;CN-1;EUR;-40;-40\n",
                    File.ReadAllText(Path.Combine(destination, "openitems.csv")));
            }
        }
    }
}
