/*
 * Tests AfasProfitDataProvider in its two modes against AfasProfitService connectors. In file
 * mode, each xml file matching a wildcard becomes a table read wholly from disk. In web mode, the
 * provider calls a StubServer over TLS with a token and fetches rows in pages of PageSize. Each
 * provider gets its connection string from AfasProfitConnectionStringBuilder. The tests check the
 * listed tables and column types, rows rendered as text, column order and TOP from SQL, WHERE
 * clauses sent as request filters, and the error for an invalid token.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders.Xml.AfasProfit;
using galvotor.Stubs.WebServices;
using Xunit;

namespace galvotor.Tests.WebProviders
{
    public class AfasProfitDataProviderTests
    {
        /// <summary>
        /// Four columns with XML schema types; the file test shows xs:int, xs:string, xs:decimal
        /// and xs:boolean becoming int?, string, decimal? and bool.
        /// </summary>
        static readonly IList<Tuple<string, string>> Fields = new[]
        {
            Tuple.Create("Id", "xs:int"),
            Tuple.Create("Name", "xs:string"),
            Tuple.Create("Amount", "xs:decimal"),
            Tuple.Create("Blocked", "xs:boolean"),
        };

        /// <summary>
        /// Row i holds i, "Customer i", i * 1.5 and whether i is even; for i = 30 that gives 30,
        /// Customer 30, 45.0, True.
        /// </summary>
        static List<object[]> Rows(int count)
            => Enumerable.Range(1, count).Select(i => new object[] { i, "Customer " + i, i * 1.5m, i % 2 == 0 }).ToList();

        // The connection string as the connection editor writes it.
        static AfasProfitDataProvider CreateProvider(AfasProfitConnectionObject connection)
        {
            var builder = new AfasProfitConnectionStringBuilder();
            builder.SetConnectionObject(connection);
            return new AfasProfitDataProvider { ConnectionString = builder.ConnectionString };
        }

        /// <summary>
        /// Disposes the reader and renders each row as its values joined by "|", so decimals keep
        /// their scale (45.0) and booleans show as True or False.
        /// </summary>
        static List<string> ReadAll(IDataReader reader)
        {
            var rows = new List<string>();
            using (reader)
            {
                // One buffer for all rows; each row's string is built before the next GetValues
                // overwrites it.
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    rows.Add(string.Join("|", values));
                }
            }
            return rows;
        }

        [Fact]
        public void FileModeListsTheConnectorFilesAndReadsEveryRowOfAFile()
        {
            // In file mode the service only produces the XML written to disk, so its token plays
            // no part.
            var service = new AfasProfitService("unused");
            service.AddConnector("APP.Wnd", Fields, Rows(1001));
            service.AddConnector("APP.Fld", new[] { Tuple.Create("Code", "xs:string") }, new List<object[]> { new object[] { "A" } });
            var dir = Path.Combine(Path.GetTempPath(), "afas_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // Writes the whole connector, rows from 0 for 1001. The txt file beside it doesn't
            // match *.xml and must not become a table.
            File.WriteAllText(Path.Combine(dir, "windows.xml"), service.GetConnectorXml("APP.Wnd", 0, 1001));
            File.WriteAllText(Path.Combine(dir, "fields.xml"), service.GetConnectorXml("APP.Fld", 0, 1));
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a connector");
            var provider = CreateProvider(new AfasProfitConnectionObject { Mode = "File", File = Path.Combine(dir, "*.xml") });

            // Sorted by name because the order of files in the folder is not fixed; APP.Fld sorts
            // first, so tables[1] is the 1001-row connector.
            var tables = provider.GetDatabases().Single().Schemas.Single().Tables.OrderBy(t => t.Name).ToList();
            Assert.Equal(new[] { "APP.Fld", "APP.Wnd" }, tables.Select(t => t.Name));
            var columns = tables[1].Columns.ToList();
            Assert.Equal(new[] { "Id", "Name", "Amount", "Blocked" }, columns.Select(c => c.Name));
            // Blocked comes back as plain bool while the int and decimal columns are nullable.
            Assert.Equal(new[] { typeof(int?), typeof(string), typeof(decimal?), typeof(bool) }, columns.Select(c => c.DataType));

            // More rows than one web batch (1000): a file is read to its end without any request.
            var rows = ReadAll(provider.GetReader(provider.GetSelectStatement(tables[1], 5000)));
            Assert.Equal(1001, rows.Count);
            Assert.Equal("1|Customer 1|1.5|False", rows[0]);
            // Row 1001: 1001 * 1.5 = 1501.5 and 1001 is odd, so Blocked is False.
            Assert.Equal("1001|Customer 1001|1501.5|False", rows[1000]);

            // The select list sets column order, Name then Id, and TOP 2 stops after two rows.
            using (var reader = provider.GetReader("SELECT TOP 2 Name, Id FROM APP.Wnd"))
            {
                Assert.Equal(new[] { "Name", "Id" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                Assert.Equal(typeof(int), reader.GetFieldType(1));
                var read = new List<string>();
                while (reader.Read()) read.Add(reader.GetString(0) + "/" + reader.GetInt32(1));
                Assert.Equal(new[] { "Customer 1/1", "Customer 2/2" }, read);
            }
        }

        [Fact]
        public void WebModeReadsAConnectorInBatchesOfThePageSize()
        {
            // Sets the process-wide certificate callback so the provider accepts the server's
            // self-signed certificate.
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new AfasProfitService("secret-token");
                service.AddConnector("Debtors", Fields, Rows(30));
                service.Register(server);
                // PageSize is given as text; 25 against 30 rows forces a second request.
                var provider = CreateProvider(new AfasProfitConnectionObject
                {
                    Mode = "WebService",
                    Server = server.HostAndPort,
                    Token = "secret-token",
                    PageSize = "25",
                    Tables = new List<string> { "Debtors" },
                });

                var table = provider.GetDatabases().Single().Schemas.Single().Tables.Single();
                Assert.Equal("Debtors", table.Name);
                Assert.Equal(new[] { "Id", "Name", "Amount", "Blocked" }, table.Columns.Select(c => c.Name));

                var rows = ReadAll(provider.GetReader("SELECT * FROM Debtors"));
                Assert.Equal(30, rows.Count);
                // Row 30: 30 * 1.5 = 45.0 keeps the decimal's one place, and 30 is even, so True.
                Assert.Equal("30|Customer 30|45.0|True", rows[29]);
                // Each catalog read asks for the schema only (take 0); the reader fetches 25 rows, then the rest.
                Assert.Equal(new[] { "Debtors 0 25", "Debtors 25 25" },
                             service.Calls.Where(c => c.Item3 > 0).Select(c => c.Item1 + " " + c.Item2 + " " + c.Item3));

                // A WHERE condition is sent as a filter of the table's request.
                Assert.Single(ReadAll(provider.GetReader("SELECT TOP 1 Name FROM Debtors WHERE Id = '3'")));
                // Checked with Contains, so other parts of the filter text don't matter; the value
                // goes out quoted although Id is numeric.
                Assert.Contains("And[Id] eq \"3\" ", service.Filters.Last());
                Assert.Single(ReadAll(provider.GetReader("SELECT TOP 1 Name FROM Debtors WHERE Name LIKE 'Customer 1%'")));
                // A LIKE pattern ending in % becomes starts_with on the text before it.
                Assert.Contains("And[Name] starts_with \"Customer 1\" ", service.Filters.Last());
            }
        }

        [Fact]
        public void AWrongTokenMarksTheTableAndItsQueryFailsWithTheServiceMessage()
        {
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new AfasProfitService("secret-token");
                service.AddConnector("Debtors", Fields, Rows(3));
                service.Register(server);
                var provider = CreateProvider(new AfasProfitConnectionObject
                {
                    Mode = "WebService",
                    Server = server.HostAndPort,
                    Token = "wrong-token",
                    Tables = new List<string> { "Debtors" },
                });

                // With a wrong token the table is still listed from the connection's Tables, but
                // its columns stay empty.
                var table = provider.GetDatabases().Single().Schemas.Single().Tables.Single();
                Assert.Empty(table.Columns);
                // The query fails in GetReader itself, before any row is read, and the exception
                // carries the service's message.
                var error = Assert.Throws<AfasDataProviderException>(() => provider.GetReader("SELECT * FROM Debtors"));
                Assert.Contains("Security token is not valid.", error.Message);
            }
        }
    }
}
