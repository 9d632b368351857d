/*
 * Tests XmlGenericDataProvider in file mode and in several web modes against one
 * PagedJsonApiServer shared by the class. Each test builds a provider as CreateProvider does, then
 * passes GetReader a command text from SerializeCommandToCommandTexxt. That text packs an
 * XmlFileDefinition with its fields, an optional download definition and a row limit. The web
 * tests check the rows read, the error raised or the request paths the server recorded. Where an
 * expected path holds texts of the provider, HiddenText fetches them by reflection from the
 * provider assembly's StringResources type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataProviders.Xml.Generic.Helpers;
using galvotor.Library.DataProviders.Xml.Generic.Modes.AdfinityOnline;
using galvotor.Library.DataProviders.Xml.Generic.Modes.EasyBill;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Economic;
using galvotor.Library.DataProviders.Xml.Generic.Modes.ExactFinancialsRest;
using galvotor.Library.DataProviders.Xml.Generic.Modes.Inventive;
using galvotor.Library.DataProviders.Xml.Generic.Modes.VismaEAccounting;
using galvotor.Library.DataProviders.Xml.Generic.Objects;
using galvotor.Library.DataReaders.Xml.Generic;
using galvotor.Tests.DataProviders;
using WebApiServer;
using Xunit;
using Converter = galvotor.Library.DataReaders.Xml.Generic.XmlFieldDefinition.XmlNodeValueConverterTypeEnum;
using Mode = galvotor.Library.DataProviders.Xml.Generic.XmlGenericConnectionObject.XmlGenericMode;
using PathType = galvotor.Library.DataReaders.Xml.Generic.XmlFieldDefinition.XmlFieldPathTypeEnum;

namespace galvotor.Tests.WebProviders
{
    /// <summary>
    /// The paged JSON API stand-in (stubs/WebApiServer) on GALVOTOR_WEBAPI_HOST (default 127.0.0.1)
    /// and a free port, serving the easyBill-shaped lists the EasyBill mode pages through.
    /// </summary>
    public sealed class PagedJsonApiFixture : IDisposable
    {
        /// <summary>
        /// The key the server accepts; tests pass it as token, client secret or password to be let
        /// in, and any other value to be refused.
        /// </summary>
        public const string ApiKey = "test-api-key";

        /// <summary>
        /// xUnit creates this fixture once for the test class and disposes it after the last test,
        /// so the server and its port stay the same for all of them.
        /// </summary>
        public PagedJsonApiFixture()
        {
            // EasyBillPager takes a page's items from the member named by one of the part's
            // scrambled texts; the stand-in resolver gives a placeholder, which the server uses.
            Server = new PagedJsonApiServer(XmlGenericDataProviderTests.HiddenText(-373315108), ApiKey, Environment.GetEnvironmentVariable("GALVOTOR_WEBAPI_HOST") ?? "127.0.0.1");
        }

        public PagedJsonApiServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class XmlGenericDataProviderTests : IClassFixture<PagedJsonApiFixture>
    {
        /// <summary>
        /// Shared by every test of the class, so resources stay registered and Requests collects
        /// all tests' calls; assertions therefore filter by path.
        /// </summary>
        private readonly PagedJsonApiServer server;

        public XmlGenericDataProviderTests(PagedJsonApiFixture fixture)
        {
            server = fixture.Server;
        }

        /// <summary>
        /// As the program makes a provider: created, initialised, its connection string built from
        /// the settings object by its own builder.
        /// </summary>
        private static IDataProvider CreateProvider(XmlGenericConnectionObject settings)
        {
            // Init with the shared DataProviderContext comes before CreateConnectionStringBuilder,
            // the order the program uses.
            var provider = new XmlGenericDataProvider();
            provider.Init(DataProviderContext.Instance);
            var builder = (XmlGenericConnectionStringBuilder)provider.CreateConnectionStringBuilder();
            builder.SetConnectionObject(settings);
            provider.ConnectionString = builder.ConnectionString;
            return provider;
        }

        /// <summary>
        /// Leaves disposal to the caller's using block; a new array per row keeps each row's values
        /// apart.
        /// </summary>
        private static List<object[]> ReadAll(IDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            return rows;
        }

        private static string EasyBillCommand(string operation)
        {
            // Items are looked for under the list node, and each item's id and number fields
            // become the Id and Number columns.
            var definition = new XmlFileDefinition { SearchPathList = XmlFileDefinition.XmlNodeName_list };
            definition.AddField("id", "Id", Converter.IntFromSamlVal, PathType.RelativeChildsFirst);
            definition.AddField("number", "Number", Converter.ToString_InvariantCulture, PathType.RelativeChildsFirst);
            // A List download of the given operation, paged by the connection's PageSize.
            var download = new EasyBillDownloadDefinition { Operation = operation, DownloadType = EasyBillDownloadType.List };
            return XmlGenericHelper.SerializeCommandToCommandTexxt(new XmlGenericCommand
            {
                XmlFileDefinition = definition,
                DownloadDefinition = download.SerializeToDownloadDefinitionText()
            });
        }

        private XmlGenericConnectionObject EasyBillSettings(string apiKey)
        {
            // Each web mode gets a File in its own new test folder; PageSize 2 makes five items
            // take three requests.
            return new XmlGenericConnectionObject
            {
                Mode = Mode.EasyBill,
                File = Path.Combine(TestFiles.NewFolder("easybill"), "page.json"),
                EasyBill_ServiceUrl = server.BaseUrl,
                EasyBill_BearerToken_ApiKey = apiKey,
                PageSize = 2
            };
        }

        [Fact]
        public void FileModeReadsTheConnectionsFileWithTheCommandsFieldsUpToItsMaxRows()
        {
            var file = Path.Combine(TestFiles.NewFolder("xmlgeneric"), "orders.xml");
            // Three orders in the file, while MaxRows 2 stops the reader after two.
            File.WriteAllText(file, "<export><order><id>1</id><name>Ann</name></order><order><id>2</id><name>Bob</name></order>"
                + "<order><id>3</id><name>Cy</name></order></export>");
            var provider = CreateProvider(new XmlGenericConnectionObject { Mode = Mode.File, File = file });
            // The command's own SourceFile is replaced by the connection's File.
            var definition = new XmlFileDefinition { SourceFile = "elsewhere.xml", SearchPathList = "export" };
            definition.AddField("id", "Id", Converter.IntFromSamlVal, PathType.RelativeChildsFirst);
            definition.AddField("name", "Name", Converter.ToString_InvariantCulture, PathType.RelativeChildsFirst);
            // The definition and the row limit travel as one command text, which GetReader takes
            // in place of SQL.
            var command = XmlGenericHelper.SerializeCommandToCommandTexxt(new XmlGenericCommand { XmlFileDefinition = definition, MaxRows = 2 });

            using (var reader = provider.GetReader(command))
            {
                // Columns follow the order in which fields were added, so Name is column 1.
                Assert.Equal("Name", reader.GetName(1));
                Assert.Equal(new[] { new object[] { 1, "Ann" }, new object[] { 2, "Bob" } }, ReadAll(reader));
            }
        }

        [Fact]
        public void TestConnectionReportsThatTheProviderCannotTestIt()
        {
            var provider = CreateProvider(new XmlGenericConnectionObject { Mode = Mode.File, File = "any.xml" });

            // TestConnection doesn't throw; it reports failure with a NotImplementedException and
            // a message in the response.
            var response = provider.TestConnection();

            Assert.False(response.Success);
            Assert.IsType<NotImplementedException>(response.Exception);
            Assert.False(string.IsNullOrEmpty(response.Message));
        }

        [Fact]
        public void OnlyTheNetSuiteModeListsATableWithTheColumnsOfTheFirstSample()
        {
            // any.xml need not exist: listing tables reads no file, and the NetSuite table's
            // columns come from the provider's first sample.
            var fileSchema = CreateProvider(new XmlGenericConnectionObject { Mode = Mode.File, File = "any.xml" })
                .GetDatabases().Single().Schemas.Single();
            var netSuiteSchema = CreateProvider(new XmlGenericConnectionObject { Mode = Mode.NetSuite_SavedSearch, File = "any.xml" })
                .GetDatabases().Single().Schemas.Single();

            Assert.Empty(fileSchema.Tables);
            var table = netSuiteSchema.Tables.Single();
            Assert.Same(netSuiteSchema, table.ParentSchema);
            var columns = table.Columns.ToList();
            // Six text columns numbered 0 to 5 in order, compared by name as stored, including the
            // ü.
            Assert.Equal(new[] { "Verlag", "Marke", "ProdTypEinstufung", "PersonalCatalog", "GültigVon", "Fussnote" }, columns.Select(c => c.Name));
            Assert.Equal(Enumerable.Range(0, 6), columns.Select(c => c.Ordinal));
            Assert.All(columns, c => Assert.Equal(typeof(string), c.DataType));
        }

        [Fact]
        public void TheSelectStatementIsACommandWhoseColumnsTheReaderTakes()
        {
            var file = Path.Combine(TestFiles.NewFolder("xmlgeneric"), "empty.xml");
            File.WriteAllText(file, "<list/>");
            var provider = CreateProvider(new XmlGenericConnectionObject { Mode = Mode.File, File = file });

            // A null table is accepted; the returned command gives two columns, text then int,
            // even on a file with an empty list.
            using (var reader = provider.GetReader(provider.GetSelectStatement(null, 100)))
            {
                Assert.Equal(2, reader.FieldCount);
                Assert.Equal(typeof(string), reader.GetFieldType(0));
                Assert.Equal(typeof(int), reader.GetFieldType(1));
            }
        }

        [Fact]
        public void EasyBillModeReadsEveryPageOfTheList()
        {
            // Five items at page size 2 arrive as pages of 2, 2 and 1.
            server.AddResource("documents",
                "{\"id\":1,\"number\":\"D-1\"}", "{\"id\":2,\"number\":\"D-2\"}", "{\"id\":3,\"number\":\"D-3\"}",
                "{\"id\":4,\"number\":\"D-4\"}", "{\"id\":5,\"number\":\"D-5\"}");
            var provider = CreateProvider(EasyBillSettings(PagedJsonApiFixture.ApiKey));

            List<object[]> rows;
            using (var reader = provider.GetReader(EasyBillCommand("documents")))
            {
                rows = ReadAll(reader);
            }

            Assert.Equal(Enumerable.Range(1, 5).Select(i => new object[] { i, "D-" + i }), rows);
            // The first request has no page argument and pages 2 and 3 add one; the exact sequence
            // shows no fourth request follows the short page.
            Assert.Equal(new[] { "/rest/v1/documents?pageSize=2", "/rest/v1/documents?pageSize=2&page=2", "/rest/v1/documents?pageSize=2&page=3" },
                server.Requests.Where(r => r.StartsWith("/rest/v1/documents?")));
        }

        [Fact]
        public void AWrongApiKeyStopsTheFirstReadWithTheServicesAnswer()
        {
            // The resource exists, so a refusal can only come from the key.
            server.AddResource("customers", "{\"id\":1,\"number\":\"C-1\"}");
            var provider = CreateProvider(EasyBillSettings("wrong-key"));

            // GetReader succeeds; the refusal surfaces on the first Read, with a message naming
            // both the status and the path.
            using (var reader = provider.GetReader(EasyBillCommand("customers")))
            {
                var error = Assert.Throws<XmlGenericDataProviderException>(() => reader.Read());
                Assert.Contains("401", error.Message);
                Assert.Contains("/rest/v1/customers", error.Message);
            }
        }

        [Fact]
        public void EconomicModeWithACustomAppIsLetInByItsClientSecret()
        {
            // The resource path is built from the provider's own texts via HiddenText so that it
            // matches the path the Economic pager requests.
            server.AddResource("invoices" + HiddenText(-373312660) + HiddenText(-373315273), "{\"id\":1}");
            var download = new EconomicDownloadDefinition { Operation = "invoices", PageSize = 2 };
            var provider = CreateProvider(new XmlGenericConnectionObject
            {
                Mode = Mode.Economic,
                File = Path.Combine(TestFiles.NewFolder("economic"), "page.json"),
                Economic_WebserviceUrl = server.BaseUrl,
                Economic_ApplicationType = XmlGenericConnectionObject.EconomicApplicationTypeEnum.UseCustomApp,
                Economic_CustomApp_AppClientSecret = PagedJsonApiFixture.ApiKey,
                Economic_AppAccessId = "grant"
            });

            // Record.Exception returns any exception instead of failing, and null becomes an empty
            // message, so only the absence of 401 is checked.
            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                // The page is answered; only reading it then stops on the stand-in resolver's texts.
                Assert.DoesNotContain("401", Record.Exception(() => reader.Read())?.Message ?? string.Empty);
            }

            // The definition's filter goes into the request's query.
            download.Filters = "?filter=customerNumber$eq:1";
            // Read once only so the request goes out; its outcome is ignored.
            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                Record.Exception(() => reader.Read());
            }
            // The filter takes the place of the query, starting right after the resource path.
            Assert.Contains(server.Requests, r => r.StartsWith("/rest/v1/invoices?filter=customerNumber$eq:1"));
        }

        [Fact]
        public void InventiveModeSendsTheDefinitionsFilterInTheRequestsQuery()
        {
            server.AddResource("images", "{\"id\":1}");
            // The filter brings its own "?", which follows the resource name directly in the
            // request path.
            var download = new InventiveDownloadDefinition { Operation = "images", Filters = "?term=logo", PageSize = 2 };
            var provider = CreateProvider(new XmlGenericConnectionObject
            {
                Mode = Mode.Inventive,
                File = Path.Combine(TestFiles.NewFolder("inventive"), "page.json"),
                Inventive_WebserviceUrl = server.BaseUrl,
                Inventive_AccessToken = PagedJsonApiFixture.ApiKey
            });

            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                Record.Exception(() => reader.Read());
            }
            Assert.Contains(server.Requests, r => r.StartsWith("/rest/v1/images?term=logo"));
        }

        [Fact]
        public void VismaEAccountingModeSendsTheDefinitionsFilterInTheRequestsQuery()
        {
            // No customers resource is registered; only the request path is checked.
            var download = new VismaEAccountingDownloadDefinition { Operation = "customers", Filters = "$select=Id", PageSize = 2 };
            var provider = CreateProvider(new XmlGenericConnectionObject
            {
                Mode = Mode.VismaEAccounting,
                File = Path.Combine(TestFiles.NewFolder("visma"), "page.json"),
                VismaEAccounting_WebServiceUrl = server.BaseUrl
            });

            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                Record.Exception(() => reader.Read());
            }
            // The pager puts its separator between the resource url and the filter.
            Assert.Contains(server.Requests, r => r.StartsWith("/rest/v1/customers" + HiddenText(-373312660) + "$select=Id"));
        }

        /// <summary>One of the generic XML provider's scrambled texts, as the stand-in resolver gives it.</summary>
        internal static string HiddenText(int id)
        {
            // Looks the type up by name in the provider assembly and calls its non-public static
            // GetString with the id; the result is returned as given.
            var resolver = typeof(XmlGenericDataProvider).Assembly.GetType("StringResources");
            return (string)resolver.GetMethod("GetString", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { id });
        }

        /// <summary>
        /// A command that reads the ids of the items of whole pages as the server answers them, at
        /// most four rows.
        /// </summary>
        private string PageItemIdsCommand(string downloadDefinition)
        {
            // Rows come from objects under the list whose record name equals the server's
            // ItemsKey, so only each page's items array yields rows.
            var definition = new XmlFileDefinition { SearchPathList = XmlFileDefinition.XmlNodeName_list + "/" + XmlFileDefinition.XmlNodeName_object,
                RecordNameMatchRequired = true, RecordNameMatchRequiredValue = server.ItemsKey };
            definition.AddField("id", "Id", Converter.IntFromSamlVal, PathType.RelativeChildsFirst);
            return XmlGenericHelper.SerializeCommandToCommandTexxt(new XmlGenericCommand
            {
                XmlFileDefinition = definition,
                DownloadDefinition = downloadDefinition,
                MaxRows = 4
            });
        }

        [Fact]
        public void AdfinityOnlineModeWithPagingReadsItsSinglePageOnce()
        {
            // The paged request adds the page argument (PageSize 100) with two scrambled texts.
            server.AddResource("ledgers" + HiddenText(-373312660) + HiddenText(-373315518) + "100", "{\"id\":1}", "{\"id\":2}");
            // Paging is on with no page size set.
            var download = new AdfinityOnlineDownloadDefinition { Operation = "ledgers", UsePaging = true, DownloadType = AdfinityOnlineDownloadType.Get };
            var provider = CreateProvider(new XmlGenericConnectionObject
            {
                Mode = Mode.AdfinityOnline,
                File = Path.Combine(TestFiles.NewFolder("adfinity"), "page.json"),
                AdfinityOnline_WebserviceUrl = server.BaseUrl,
                AdfinityOnline_UserName = "user",
                AdfinityOnline_Password = PagedJsonApiFixture.ApiKey
            });

            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                // Each id appears once: had the pager requested the same page again, the ids would
                // repeat up to the four-row limit.
                Assert.Equal(new[] { new object[] { 1 }, new object[] { 2 } }, ReadAll(reader));
            }
        }

        [Fact]
        public void ExactFinancialsRestModeWithPagingReadsItsSinglePageOnce()
        {
            // The paged request adds the record range with two scrambled texts.
            server.AddResource("journals" + HiddenText(-373312660) + HiddenText(-373314745), "{\"id\":1}", "{\"id\":2}");
            // Paging is on with no page size set, as in the Adfinity test.
            var download = new ExactFinancialsRestDownloadDefinition { Operation = "journals", UsePaging = true };
            var provider = CreateProvider(new XmlGenericConnectionObject
            {
                Mode = Mode.ExactFinancialsRest,
                File = Path.Combine(TestFiles.NewFolder("exact"), "page.json"),
                ExactFinancialsRest_WebserviceUrl = server.BaseUrl,
                ExactFinancialsRest_AccessToken = PagedJsonApiFixture.ApiKey
            });

            using (var reader = provider.GetReader(PageItemIdsCommand(download.SerializeToDownloadDefinitionText())))
            {
                // Two rows, each once: a repeated page would have shown ids 1 and 2 again before
                // the four-row limit.
                Assert.Equal(new[] { new object[] { 1 }, new object[] { 2 } }, ReadAll(reader));
            }
        }
    }
}
