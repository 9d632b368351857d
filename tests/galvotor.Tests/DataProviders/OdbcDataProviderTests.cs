/*
 * Tests OdbcDataProvider through an ODBC driver against a live PostgreSQL server. CreateData
 * rebuilds public.odbc_customer over plain ODBC, and the provider is then created by type,
 * initialised with the shared context and given the same connection string. One test browses,
 * queries and builds the default select. The other changes the password and expects an
 * OdbcException in the test response.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Odbc;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// ODBC through unixODBC to the PostgreSQL server that .ci/services.sh starts, with Debian's
    /// psqlODBC driver. The address is GALVOTOR_ODBC, an ODBC connection string.
    /// </summary>
    public class OdbcDataProviderTests
    {
        /// <summary>
        /// Without GALVOTOR_ODBC, the PostgreSQL Unicode driver on a local server is assumed.
        /// </summary>
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("GALVOTOR_ODBC")
            ?? "Driver={PostgreSQL Unicode};Server=localhost;Port=5432;Database=galvotor_test;Uid=galvotor;Pwd=galvotor";

        /// <summary>
        /// A table odbc_customer (2 rows) in the schema public, made anew.
        /// </summary>
        private static void CreateData()
        {
            using (var conn = new OdbcConnection(ConnectionString))
            {
                conn.Open();
                // Each statement runs as its own command.
                foreach (var sql in new[] {
                    "DROP TABLE IF EXISTS public.odbc_customer",
                    "CREATE TABLE public.odbc_customer (id INTEGER, name VARCHAR(20))",
                    "INSERT INTO public.odbc_customer VALUES (1, 'Ann'), (2, 'Bob')" })
                    using (var cmd = new OdbcCommand(sql, conn))
                        cmd.ExecuteNonQuery();
            }
        }

        private static IDataProvider CreateProvider(string connectionString)
        {
            var provider = (IDataProvider)Activator.CreateInstance(typeof(OdbcDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = connectionString;
            return provider;
        }

        [Fact]
        public void BrowsesTheDatabaseAndRunsQueriesThroughTheDriver()
        {
            CreateData();
            var provider = CreateProvider(ConnectionString);

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            // The database is named by the Database key of the ODBC connection string.
            Assert.Equal(new OdbcConnectionStringBuilder(ConnectionString)["Database"], database.Name);
            var table = database.Schemas.Single(s => s.Name == "public").Tables.Single(t => t.Name == "odbc_customer");
            Assert.Equal(new[] { "id:1", "name:2" }, table.Columns.Select(c => c.Name + ":" + c.Ordinal));

            // parameters are bound by position to the ? markers
            var parameters = new List<CommandParameter> { new CommandParameter { ParameterName = "id", Value = 2 } };
            using (var reader = provider.GetReader("SELECT name FROM public.odbc_customer WHERE id = ?", parameters))
            {
                Assert.True(reader.Read());
                Assert.Equal("Bob", reader.GetString(0));
                Assert.False(reader.Read());
            }

            var select = provider.GetSelectStatement(table, 100);
            // Schema and table are double-quoted, and the limit is written as LIMIT.
            Assert.Equal("SELECT * FROM \"public\".\"odbc_customer\" LIMIT 100", select);
            var names = new List<string>();
            using (var reader = provider.GetReader(select))
                while (reader.Read()) names.Add(reader.GetString(1));
            // The select has no ORDER BY, so the names are sorted before comparing.
            Assert.Equal(new[] { "Ann", "Bob" }, names.OrderBy(n => n));
        }

        [Fact]
        public void AWrongPasswordFailsTheConnectionTestWithTheDriversError()
        {
            var builder = new OdbcConnectionStringBuilder(ConnectionString);
            // The builder's indexer returns an object, which is joined as text to the prefix to
            // make the password wrong.
            builder["Pwd"] = "wrong-" + builder["Pwd"];

            var response = CreateProvider(builder.ConnectionString).TestConnection();

            Assert.False(response.Success);
            Assert.IsType<OdbcException>(response.Exception);
        }
    }
}
