/*
 * Exercises the Wings cloud provider in two modes. In the local mode, selected by the endpoint
 * text WAI XML, the command is the path of a result file. In the SOAP mode, a stub web service
 * receives the SQL statement wrapped in a WAI file and returns the result. The shared Columns and
 * Rows fixtures feed both the written result files and the stub tables, so the expected strings
 * are derived from them. Each provider gets only a connection string built from a connection
 * object, so the builder's output and the provider's parsing are tested together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders.WingsCloud;
using galvotor.Stubs.WebServices;
using Xunit;

namespace galvotor.Tests.WebProviders
{
    public class WingsCloudDataProviderTests
    {
        /// <summary>
        /// The types use XML Schema names, and the reader reports xsd:int and xsd:decimal as
        /// nullable int and decimal.
        /// </summary>
        static readonly IList<Tuple<string, string>> Columns = new[]
        {
            Tuple.Create("ID", "xsd:int"),
            Tuple.Create("NAME", "xsd:string"),
            Tuple.Create("BALANCE", "xsd:decimal"),
        };

        /// <summary>
        /// The null balance in the second row is what produces the DBNull and "null" expectations
        /// below.
        /// </summary>
        static readonly List<object[]> Rows = new List<object[]>
        {
            new object[] { 1, "Alpha", 10.5m },
            new object[] { 2, "Beta", null },
        };

        // The connection string as the connection editor writes it.
        static WingsCloudDataProvider CreateProvider(WingsCloudConnectionObject connection)
        {
            var builder = new WingsCloudConnectionStringBuilder();
            builder.SetConnectionObject(connection);
            return new WingsCloudDataProvider { ConnectionString = builder.ConnectionString };
        }

        /// <summary>
        /// Disposes the reader once it is drained. A DBNull cell becomes the text null, so a
        /// missing value stays distinct from an empty string.
        /// </summary>
        static List<string> ReadAll(IDataReader reader)
        {
            var rows = new List<string>();
            using (reader)
                while (reader.Read())
                    rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "null" : reader.GetString(i))));
            return rows;
        }

        /// <summary>
        /// Only the password differs between tests; the stub accepts accountant with pw.
        /// </summary>
        static WingsCloudConnectionObject Connection(StubServer server, string password)
            => new WingsCloudConnectionObject
            {
                Endpoint = server.BaseUrl + WingsWebService.Path,
                RootPath = "/wings/data",
                DossierID = "7",
                Username = "accountant",
                Password = password,
            };

        [Fact]
        public void WaiXmlModeReadsTheResultFileNamedByTheCommand()
        {
            var file = Path.Combine(Path.GetTempPath(), "wai_" + Path.GetRandomFileName() + ".xml");
            File.WriteAllText(file, WingsWebService.ResultXml(Columns, Rows));
            // Only Endpoint is set, because the WAI XML mode reads a local file and needs no
            // server, credentials or dossier.
            var provider = CreateProvider(new WingsCloudConnectionObject { Endpoint = "WAI XML" });

            // Here the command text is the file path, not SQL.
            var reader = provider.GetReader(file);
            Assert.Equal(new[] { "ID", "NAME", "BALANCE" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
            // A column that can be missing keeps its declared type by being reported as nullable.
            Assert.Equal(new[] { typeof(int?), typeof(string), typeof(decimal?) }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetFieldType));
            Assert.Equal(new[] { "1|Alpha|10.5", "2|Beta|null" }, ReadAll(reader));
        }

        [Fact]
        public void GetValuesReturnsTheColumnTypesAndDBNullForAnAbsentElement()
        {
            var file = Path.Combine(Path.GetTempPath(), "wai_" + Path.GetRandomFileName() + ".xml");
            File.WriteAllText(file, WingsWebService.ResultXml(Columns, Rows));
            var provider = CreateProvider(new WingsCloudConnectionObject { Endpoint = "WAI XML" });

            var values = new object[3];
            using (var reader = provider.GetReader(file))
            {
                Assert.True(reader.Read());
                // GetValues fills the caller's array with typed values (boxed int and decimal, not
                // strings). The absent balance becomes DBNull.Value rather than null.
                reader.GetValues(values);
                Assert.Equal(new object[] { 1, "Alpha", 10.5m }, values);
                Assert.True(reader.Read());
                reader.GetValues(values);
                Assert.Equal(new object[] { 2, "Beta", DBNull.Value }, values);
            }
        }

        [Fact]
        public void OverSoapTheStatementIsSentAsAWaiFileAndItsResultRead()
        {
            // Trust replaces the process-wide certificate callback so that the stub's certificate
            // is accepted. It must run before the provider connects.
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new WingsWebService("accountant", "pw");
                service.AddTable("CUSTOMERS", Columns, Rows);
                service.Register(server);
                var provider = CreateProvider(Connection(server, "pw"));

                // Columns follow the statement's order, NAME then ID, rather than the table's
                // order.
                using (var reader = provider.GetReader("SELECT NAME, ID FROM CUSTOMERS"))
                {
                    Assert.Equal(new[] { "NAME", "ID" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                    Assert.True(reader.Read());
                    Assert.Equal("Alpha", reader.GetValue(0));
                    Assert.Equal(1, reader.GetInt32(1));
                    Assert.True(reader.Read());
                    Assert.Equal(2, reader.GetInt32(1));
                    Assert.False(reader.Read());
                }
                // The stub keeps every WAI file it received. Exactly one is expected, and it
                // carries the root path, the dossier and the statement text unchanged.
                var wai = service.WaiFiles.Single();
                Assert.Contains("<RootPath>/wings/data</RootPath>", wai);
                Assert.Contains("<DossierID>7</DossierID>", wai);
                Assert.Contains("<SQLStatement>SELECT NAME, ID FROM CUSTOMERS</SQLStatement>", wai);
            }
        }

        [Fact]
        public void AnAccentedNameComesBackAsTheServiceSentIt()
        {
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new WingsWebService("accountant", "pw");
                service.AddTable("CUSTOMERS", Columns, new List<object[]> { new object[] { 3, "Société Générale", 1m } });
                service.Register(server);
                var provider = CreateProvider(Connection(server, "pw"));

                // The accented characters must reach the reader exactly as the service sent them.
                Assert.Equal(new[] { "Société Générale" }, ReadAll(provider.GetReader("SELECT NAME FROM CUSTOMERS")));
            }
        }

        [Fact]
        public void AWrongPasswordFailsTheLogin()
        {
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new WingsWebService("accountant", "pw");
                service.Register(server);
                var provider = CreateProvider(Connection(server, "wrong"));

                var error = Assert.Throws<Exception>(() => provider.GetReader("SELECT * FROM CUSTOMERS"));
                // A login failure comes back with a fixed prefix in front of the service's own
                // message.
                Assert.StartsWith("Error during login: ", error.Message);
                Assert.Contains("Invalid user name or password", error.Message);
            }
        }

        [Fact]
        public void ARefusedStatementThrowsTheServiceErrorText()
        {
            StubTls.Trust();
            using (var server = new StubServer(true))
            {
                var service = new WingsWebService("accountant", "pw");
                service.Register(server);
                var provider = CreateProvider(Connection(server, "pw"));

                var error = Assert.Throws<Exception>(() => provider.GetReader("SELECT * FROM NOWHERE"));
                // For a refused statement, the message is the service error text exactly, with no
                // prefix added.
                Assert.Equal("ERR: Table NOWHERE does not exist", error.Message);
            }
        }
    }
}
