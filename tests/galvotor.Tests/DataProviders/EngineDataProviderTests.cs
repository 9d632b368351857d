/*
 * Checks data providers whose engines are absent, using only their public builders and the
 * IDataProvider interface. CreateProvider makes a provider by reflection, calls Init with the
 * shared DataProviderContext and then sets the connection string. TestConnection runs the
 * provider's test, asserts that it failed with the exception's own message, and returns the
 * response so each case can check the exception type. ReadBack feeds a builder's string into the
 * builder that the provider itself hands out, and a last test writes a small CashWin data file by
 * hand and queries it through the provider's reader.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Advantage;
using galvotor.Library.DataProviders.Advantage.Objects;
using galvotor.Library.DataProviders.Btrieve;
using galvotor.Library.DataProviders.Btrieve.Objects;
using galvotor.Library.DataProviders.CashWin;
using galvotor.Library.DataProviders.DB2;
using galvotor.Library.DataProviders.DB2.Objects;
using galvotor.Library.DataProviders.Informix;
using galvotor.Library.DataProviders.Informix.Objects;
using galvotor.Library.DataProviders.OracleProvider;
using galvotor.Library.DataProviders.SapRfc;
using galvotor.Library.DataProviders.SnelStart;
using galvotor.Library.DataProviders.SnelStart.Objects;
using galvotor.Library.DataProviders.VisualFoxPro;
using galvotor.Library.DataProviders.VisualFoxPro.Objects;
using Oracle.ManagedDataAccess.Client;
using SAP.Middleware.Connector;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// Providers of engines, drivers and servers that are not on this machine (Advantage, Btrieve,
    /// CashWin, DB2, Informix, Oracle, SAP RFC, the SnelStart gateway, Visual FoxPro): their settings
    /// go through their connection-string builders as the connection editors use them, and their
    /// connection test, with the provider made as a configured connection makes it, goes through the
    /// provider's code to the call of the missing engine and fails there with that call's error.
    /// </summary>
    // The SAP connector keeps process-wide state: the classes that reach it run one after the other.
    [Collection("SAP RFC")]
    public class EngineDataProviderTests
    {
        private static IDataProvider CreateProvider(Type providerType, string connectionString)
        {
            var provider = (IDataProvider)Activator.CreateInstance(providerType);
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = connectionString;
            return provider;
        }

        private static IDataProviderTestConnectionResponse TestConnection(Type providerType, string connectionString)
        {
            var response = CreateProvider(providerType, connectionString).TestConnection();
            // Every connection test here is expected to fail, so a success fails the test at once.
            Assert.False(response.Success);
            // The response's Message must be the exception's own message, not a rewording.
            Assert.Equal(response.Exception.Message, response.Message);
            return response;
        }

        /// <summary>
        /// The string of a builder, read back by the builder that the provider hands out (as the
        /// connection editor saves a connection).
        /// </summary>
        private static T ReadBack<T, TBuilder>(Type providerType, string connectionString, Func<TBuilder, T> read) where TBuilder : DbConnectionStringBuilder
        {
            // A new provider instance, without Init, is cast to IConnectionStringBuilderProvider
            // to get the builder it creates.
            var builder = ((IConnectionStringBuilderProvider)Activator.CreateInstance(providerType)).CreateConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            // IsType fails the call unless the provider's builder is exactly TBuilder, and then
            // hands the builder to read with that type.
            return read(Assert.IsType<TBuilder>(builder));
        }

        [Fact]
        public void TheConnectionStringBuildersRoundTripTheirSettings()
        {
            // The password holds ';' and '=', which a connection string must quote for them to
            // read back unchanged.
            var advantage = new AdvantageConnectionObject { DataSource = @"\\server\data\shop.add", TableType = "ADT", UserID = "adssys", Password = "p;w=1", ServerType = "2", CONNECTIONS = 40 };
            var advantageBuilder = new AdvantageConnectionStringBuilder();
            advantageBuilder.SetConnectionObject(advantage);
            var advantageBack = ReadBack(typeof(AdvantageDataProvider), advantageBuilder.ConnectionString, (AdvantageConnectionStringBuilder b) => b.GetConnectionObject());
            // TABLES is never set above, yet it reads back as 50; that value comes from the
            // builder or the object.
            Assert.Equal(new object[] { advantage.DataSource, "ADT", "adssys", "p;w=1", "2", 40, 50 },
                new object[] { advantageBack.DataSource, advantageBack.TableType, advantageBack.UserID, advantageBack.Password, advantageBack.ServerType, advantageBack.CONNECTIONS, advantageBack.TABLES });

            var btrieve = new BtrieveConnectionObject { DataDirectory = "/data/btr", CopyFilesToTempDirectory = true, TempDirectory = "/tmp/btr", AutoDeleteTempFiles = true };
            var btrieveBuilder = new BtrieveConnectionStringBuilder();
            btrieveBuilder.SetConnectionObject(btrieve);
            var btrieveBack = ReadBack(typeof(BtrieveDataProvider), btrieveBuilder.ConnectionString, (BtrieveConnectionStringBuilder b) => b.GetConnectionObject());
            Assert.Equal(new object[] { "/data/btr", true, "/tmp/btr", true },
                new object[] { btrieveBack.DataDirectory, btrieveBack.CopyFilesToTempDirectory, btrieveBack.TempDirectory, btrieveBack.AutoDeleteTempFiles });

            var cashWin = new CashWinConnectionObject { DatabaseFile = "/data/cash.dat", Encoding = "windows-1252", BufferSize = 8192 };
            var cashWinBuilder = new CashWinConnectionStringBuilder();
            cashWinBuilder.SetConnectionObject(cashWin);
            var cashWinBack = ReadBack(typeof(CashWinDataProvider), cashWinBuilder.ConnectionString, (CashWinConnectionStringBuilder b) => b.GetConnectionObject());
            // BufferSize comes back as the int 8192 after passing through the string.
            Assert.Equal(new object[] { "/data/cash.dat", "windows-1252", 8192 }, new object[] { cashWinBack.DatabaseFile, cashWinBack.Encoding, cashWinBack.BufferSize });

            var db2 = new DB2ConnectionObject { Server = "db2host:50000", Database = "SHOP", UID = "db2inst1", PWD = "secret", CurrentSchema = "SALES", Pooling = "true", MaxPoolSize = "10" };
            var db2Builder = new DB2ConnectionStringBuilder();
            db2Builder.SetDB2ConnectionObject(db2);
            var db2Back = ReadBack(typeof(DB2DataProvider), db2Builder.ConnectionString, (DB2ConnectionStringBuilder b) => b.GetDB2ConnectionObject());
            // MinPoolSize was never set and reads back as null.
            Assert.Equal(new[] { "db2host:50000", "SHOP", "db2inst1", "secret", "SALES", "true", "10", null },
                new[] { db2Back.Server, db2Back.Database, db2Back.UID, db2Back.PWD, db2Back.CurrentSchema, db2Back.Pooling, db2Back.MaxPoolSize, db2Back.MinPoolSize });

            var informix = new InformixConnectionObject { Host = "ifxhost", Service = "9088", Server = "ol_shop", Database = "shop", UserID = "informix", Password = "secret" };
            var informixBuilder = new InformixConnectionStringBuilder();
            informixBuilder.SetInformixConnectionObject(informix);
            var informixBack = ReadBack(typeof(InformixDataProvider), informixBuilder.ConnectionString, (InformixConnectionStringBuilder b) => b.GetInformixConnectionObject());
            // Protocol was not set but reads back as "onsoctcp", while the six values that were
            // set are kept.
            Assert.Equal(new[] { "ifxhost", "9088", "ol_shop", "onsoctcp", "shop", "informix", "secret" },
                new[] { informixBack.Host, informixBack.Service, informixBack.Server, informixBack.Protocol, informixBack.Database, informixBack.UserID, informixBack.Password });

            var sapRfc = new SapRfcConnectionObject { NAME = "PRD", ASHOST = "sap.example", SYSNR = "00", CLIENT = "100", USER = "RFCUSER", PASSWD = "secret", LANG = "EN" };
            var sapRfcBuilder = new SapRfcConnectionStringBuilder();
            sapRfcBuilder.SetSapRfcConnectionObject(sapRfc);
            var sapRfcBack = ReadBack(typeof(SapRfcDataProvider), sapRfcBuilder.ConnectionString, (SapRfcConnectionStringBuilder b) => b.GetSapRfcConnectionObject());
            // SAPROUTER, left unset, comes back null.
            Assert.Equal(new[] { "PRD", "sap.example", "00", "100", "RFCUSER", "secret", "EN", null },
                new[] { sapRfcBack.NAME, sapRfcBack.ASHOST, sapRfcBack.SYSNR, sapRfcBack.CLIENT, sapRfcBack.USER, sapRfcBack.PASSWD, sapRfcBack.LANG, sapRfcBack.SAPROUTER });

            var snelStart = new SnelstartConnectionObject { UID = "user@example.com", PWD = "secret", AdminId = "12345" };
            var snelStartBuilder = new SnelstartConnectionStringBuilder();
            snelStartBuilder.SetConnectionObject(snelStart);
            var snelStartBack = ReadBack(typeof(SqlSnelstartGatewayDataProvider), snelStartBuilder.ConnectionString, (SnelstartConnectionStringBuilder b) => b.GetConnectionObject());
            Assert.Equal(new[] { "user@example.com", "secret", "12345" }, new[] { snelStartBack.UID, snelStartBack.PWD, snelStartBack.AdminId });

            // The FoxPro keys and property names are hidden texts that the stand-in does not decode:
            // the settings reach the string under their keys, and the provider's builder reads them.
            var foxPro = new VfpConnectionObject { DataSource = "/data/shop.dbc", DSN = "shop", CollatingSequence = CollatingSequenceType.general };
            // Only the values are compared, in the builder's own key order; the object's Provider
            // comes first although the test never sets it.
            var foxProBuilder = new VfpConnectionStringBuilder();
            foxProBuilder.SetConnectionObject(foxPro);
            var foxProValues = ReadBack(typeof(VisualFoxProDataProvider), foxProBuilder.ConnectionString, (VfpConnectionStringBuilder b) => b.Values.Cast<object>().Select(v => v.ToString()).ToList());
            // The collating-sequence enum comes back as its name, "general".
            Assert.Equal(new[] { foxPro.Provider, "/data/shop.dbc", "general", "shop" }, foxProValues);
        }

        /// <summary>
        /// Each case builds its connection string with the provider's own builder, except Oracle,
        /// which uses a literal string.
        /// </summary>
        [Fact]
        public void TheConnectionTestsFailAtTheMissingEngineWithItsError()
        {
            // Advantage: the client assembly is loaded late-bound for the connection
            var advantage = new AdvantageConnectionStringBuilder();
            advantage.SetConnectionObject(new AdvantageConnectionObject { DataSource = "/data/shop.add" });
            // The exception type and the message naming the client assembly show that the failure
            // happened while loading that assembly.
            var advantageError = Assert.IsType<FileNotFoundException>(TestConnection(typeof(AdvantageDataProvider), advantage.ConnectionString).Exception);
            Assert.Contains("Advantage.Data.Provider", advantageError.Message);

            // Btrieve: the first file of the data directory is opened through the engine's library
            var dataDirectory = TestFiles.NewFolder("btrieve");
            // A 2048-byte file of zeros gives the data directory a file to open, so the test gets
            // as far as the engine's library.
            File.WriteAllBytes(Path.Combine(dataDirectory, "customer.btr"), new byte[2048]);
            var btrieve = new BtrieveConnectionStringBuilder();
            btrieve.SetConnectionObject(new BtrieveConnectionObject { DataDirectory = dataDirectory });
            var btrieveError = Assert.IsType<DllNotFoundException>(TestConnection(typeof(BtrieveDataProvider), btrieve.ConnectionString).Exception);
            // The message names wbtrv32.dll, the native library the provider calls into.
            Assert.Contains("wbtrv32.dll", btrieveError.Message);

            // CashWin: the data file is opened
            var cashWin = new CashWinConnectionStringBuilder();
            var cashFile = Path.Combine(TestFiles.NewFolder("cashwin"), "cash.dat");
            cashWin.SetConnectionObject(new CashWinConnectionObject { DatabaseFile = cashFile });
            // The data file was never written, so the error names exactly the path from the
            // connection string.
            Assert.Equal(cashFile, Assert.IsType<FileNotFoundException>(TestConnection(typeof(CashWinDataProvider), cashWin.ConnectionString).Exception).FileName);

            // DB2 and Informix: ADO.NET has no provider registered under IBM's names
            var db2 = new DB2ConnectionStringBuilder();
            db2.SetDB2ConnectionObject(new DB2ConnectionObject { Server = "localhost:50000", Database = "SHOP" });
            Assert.Contains("Data Provider", Assert.IsType<ArgumentException>(TestConnection(typeof(DB2DataProvider), db2.ConnectionString).Exception).Message);
            var informix = new InformixConnectionStringBuilder();
            informix.SetInformixConnectionObject(new InformixConnectionObject { Host = "localhost", Service = "9088", Database = "shop" });
            Assert.Contains("Data Provider", Assert.IsType<ArgumentException>(TestConnection(typeof(InformixDataProvider), informix.ConnectionString).Exception).Message);

            // Oracle: no listener on the port
            var oracleError = Assert.IsType<OracleException>(TestConnection(typeof(OracleDataProvider), "Data Source=localhost:1/XE;User Id=shop;Password=x").Exception);
            // The connection goes to port 1 on localhost, and the Oracle error is checked by its
            // Number.
            Assert.Equal(12541, oracleError.Number);

            // SAP RFC: the connector pings the gateway of system 99 (port 3399), where nothing listens
            var sapRfc = new SapRfcConnectionStringBuilder();
            sapRfc.SetSapRfcConnectionObject(new SapRfcConnectionObject { NAME = "PRD", ASHOST = "localhost", SYSNR = "99", CLIENT = "100", USER = "RFCUSER", PASSWD = "x" });
            var sapError = Assert.IsType<RfcCommunicationException>(TestConnection(typeof(SapRfcDataProvider), sapRfc.ConnectionString).Exception);
            Assert.Contains("partner 'localhost:3399' not reached", sapError.Message);

            // SnelStart: the gateway is a COM object, and Mono activates no COM class
            var snelStart = new SnelstartConnectionStringBuilder();
            snelStart.SetConnectionObject(new SnelstartConnectionObject { UID = "user@example.com", PWD = "x", AdminId = "12345" });
            Assert.Contains("Unmanaged activation", Assert.IsType<NotImplementedException>(TestConnection(typeof(SqlSnelstartGatewayDataProvider), snelStart.ConnectionString).Exception).Message);

            // Visual FoxPro: an OLE DB provider, and Mono serves no OLE DB (its OleDbFactory.Instance is null)
            var foxPro = new VfpConnectionStringBuilder();
            foxPro.SetConnectionObject(new VfpConnectionObject { DataSource = "/data/shop.dbc" });
            Assert.IsType<NullReferenceException>(TestConnection(typeof(VisualFoxProDataProvider), foxPro.ConnectionString).Exception);
        }

        [Fact]
        public void ACashWinQueryReadsTheRecordsOfItsTypeThatPassItsFilter()
        {
            // records of the layout CashFile reads: size, type, then fields 1 (name) and 2 (code)
            var cashFile = Path.Combine(TestFiles.NewFolder("cashwin"), "cash.dat");
            // Each record holds an int32 size and a ushort type; then, for each field, a ushort
            // field number, a ushort length and the ASCII text.
            using (var writer = new BinaryWriter(File.Create(cashFile)))
                foreach (var record in new[] { new[] { "70", "Alpha", "X" }, new[] { "71", "Beta", "Y" }, new[] { "70", "Gamma", "Y" }, new[] { "72", "A20315", "-4830" } })
                {
                    // The size is 8 plus both text lengths, the 8 being two four-byte field
                    // headers; for "A20315" and "-4830" that is 8 + 6 + 5 = 19.
                    writer.Write(8 + record[1].Length + record[2].Length);
                    // The type is written as the number held in the record's first string, for
                    // example 70.
                    writer.Write(ushort.Parse(record[0]));
                    for (ushort field = 1; field <= 2; field++)
                    {
                        writer.Write(field);
                        writer.Write((ushort)record[field].Length);
                        writer.Write(System.Text.Encoding.ASCII.GetBytes(record[field]));
                    }
                }
            // The provider reads the hand-written file through the same builder and CreateProvider
            // path as the connection tests.
            var cashWin = new CashWinConnectionStringBuilder();
            cashWin.SetConnectionObject(new CashWinConnectionObject { DatabaseFile = cashFile });
            var provider = CreateProvider(typeof(CashWinDataProvider), cashWin.ConnectionString);

            var names = new System.Collections.Generic.List<string>();
            // Of the two records of type 70, only the one whose field 2 is 'Y' passes; Beta also
            // has 'Y' but is of type 71, and Top 5 does not cut the single match.
            using (var reader = provider.GetReader("Select Top 5 * From #70 Where 2='Y'"))
                while (reader.Read()) names.Add(reader.GetValue(0).ToString());
            Assert.Equal(new[] { "Gamma" }, names);
            // columns named with their type and field: name|type|$field
            using (var reader = provider.GetReader("Select Date|#cashdate|$1,Amount|#cashdecimal|$2,Size|#recordsize|$0 From #72"))
            {
                Assert.True(reader.Read());
                // GetString returns the raw text "-4830" of the decimal column, while GetValue
                // returns the converted value.
                Assert.Equal("-4830", reader.GetString(1));
                // "-4830" becomes -48.30m, that is, two implied decimal places, and field 1 is
                // read as a date.
                Assert.Equal(new object[] { new DateTime(2002, 3, 15), -48.30m }, new[] { reader.GetValue(0), reader.GetValue(1) });
                // The #cashdecimal column also reports decimal as its field type, not only in its
                // values.
                Assert.Equal(typeof(decimal), reader.GetFieldType(1));
                // $0 yields 19, the size written for this record (8 + 6 + 5), returned as a long.
                Assert.Equal(19L, reader.GetValue(2));
            }
        }
    }
}
