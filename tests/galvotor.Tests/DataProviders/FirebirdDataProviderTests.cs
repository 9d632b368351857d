/*
 * Tests FirebirdDataProvider against a live Firebird server. Each test rebuilds the CUSTOMER table
 * and the RICH view, then creates the provider the way a configured connection does: instantiate
 * by type, call Init with the shared context, and set the connection string. The tests check
 * browsing (1 table, 1 view, columns with 0-based ordinals), a parameterised query, the FIRST n
 * default select, and that a wrong password reports the client's FbException.
 */
using System;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Firebird;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// Firebird through FirebirdDataProvider, on the server that .ci/services.sh starts. The address
    /// is GALVOTOR_FIREBIRD, a connection string of the Firebird client.
    /// </summary>
    public class FirebirdDataProviderTests
    {
        /// <summary>
        /// Without GALVOTOR_FIREBIRD, a local server with the default test database and user is
        /// assumed.
        /// </summary>
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("GALVOTOR_FIREBIRD")
            ?? "DataSource=localhost;Port=3050;Database=/var/lib/firebird/3.0/data/galvotor_test.fdb;User=galvotor;Password=galvotor";

        /// <summary>
        /// A table CUSTOMER (2 rows) and a view RICH, made anew. The pooled connections of earlier
        /// tests are closed first: Firebird drops no table that another attachment has in use.
        /// </summary>
        private static void CreateData()
        {
            FbConnection.ClearAllPools();
            using (var conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                // The view is dropped before the table it reads from. An FbException from either
                // drop is taken to mean the object is not there yet.
                foreach (var drop in new[] { "DROP VIEW RICH", "DROP TABLE CUSTOMER" })
                {
                    try
                    {
                        using (var cmd = new FbCommand(drop, conn)) cmd.ExecuteNonQuery();
                    }
                    catch (FbException)
                    {
                        // not there yet
                    }
                }
                // Each statement runs as its own command, one after the other on the same
                // connection.
                foreach (var sql in new[]
                {
                    "CREATE TABLE CUSTOMER (ID INTEGER, NAME VARCHAR(20), BALANCE DOUBLE PRECISION)",
                    "INSERT INTO CUSTOMER VALUES (1, 'Ann', 10.5)",
                    "INSERT INTO CUSTOMER VALUES (2, 'Bob', NULL)",
                    "CREATE VIEW RICH AS SELECT NAME FROM CUSTOMER WHERE BALANCE > 5"
                })
                {
                    using (var cmd = new FbCommand(sql, conn)) cmd.ExecuteNonQuery();
                }
            }
        }

        private static IDataProvider CreateProvider(string connectionString)
        {
            // The provider is instantiated by type and given the shared context through Init
            // before its connection string is set.
            var provider = (IDataProvider)Activator.CreateInstance(typeof(FirebirdDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = connectionString;
            return provider;
        }

        [Fact]
        public void TestsTheConnectionAndBrowsesTheTablesViewsAndColumns()
        {
            CreateData();
            var provider = CreateProvider(ConnectionString);

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            var schema = database.Schemas.Single();
            var table = schema.Tables.Single();
            Assert.Equal("CUSTOMER", table.Name);
            // The fully qualified name is the upper-case table name in double quotes, with no
            // schema part.
            Assert.Equal("\"CUSTOMER\"", table.FullyQualifiedName);
            Assert.Equal("RICH", schema.Views.Single().Name);
            // Firebird's column ordinals start at 0, and the types map to Int32, String and
            // Double.
            Assert.Equal(new[] { "ID:0:Int32", "NAME:1:String", "BALANCE:2:Double" },
                table.Columns.Select(c => c.Name + ":" + c.Ordinal + ":" + c.DataType.Name));
        }

        [Fact]
        public void RunsAParameterisedQueryAndTheDefaultSelectOfATable()
        {
            CreateData();
            var provider = CreateProvider(ConnectionString);

            var parameters = new[] { new CommandParameter { ParameterName = "@id", Value = 2 } };
            using (var reader = provider.GetReader("SELECT NAME FROM CUSTOMER WHERE ID = @id", parameters))
            {
                Assert.True(reader.Read());
                Assert.Equal("Bob", reader.GetString(0));
                Assert.False(reader.Read());
            }

            var table = provider.GetDatabases().Single().Schemas.Single().Tables.Single();
            // Firebird limits rows with FIRST n after SELECT, not with LIMIT.
            Assert.Equal("SELECT FIRST 1 * FROM \"CUSTOMER\"", provider.GetSelectStatement(table, 1));
            // Reading the table object returns just one of its two rows.
            using (var reader = provider.GetReader(table))
            {
                Assert.True(reader.Read());
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void AWrongPasswordFailsTheConnectionTestWithTheServersError()
        {
            var builder = new FbConnectionStringBuilder(ConnectionString);
            // Prefixing the real password is enough to make it wrong.
            builder.Password = "wrong-" + builder.Password;

            var response = CreateProvider(builder.ConnectionString).TestConnection();

            Assert.False(response.Success);
            // The failure carries the client's FbException in the response rather than throwing
            // it.
            Assert.IsType<FbException>(response.Exception);
        }
    }
}
