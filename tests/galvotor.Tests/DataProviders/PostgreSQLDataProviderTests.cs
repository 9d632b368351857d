/*
 * Tests PostgreSQLDataProvider against a live PostgreSQL server. Each test rebuilds a shop schema
 * holding a table and a view, and creates the provider from settings written back through the
 * editor's PostgreSQLConnectionStringBuilder. The tests check that system schemas are hidden, that
 * names are quoted, that column ordinals start at 1, that the default select uses LIMIT, and that
 * a wrong password reports SQLSTATE 28P01.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.PostgreSQL;
using galvotor.Library.DataProviders.PostgreSQL.Objects;
using Npgsql;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// PostgreSQL through PostgreSQLDataProvider, on the server that .ci/services.sh starts. The
    /// address is GALVOTOR_PG, written with the connection editor's keys (Host, Port, Database,
    /// Username, Password).
    /// </summary>
    public class PostgreSQLDataProviderTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("GALVOTOR_PG")
            ?? "Host=localhost;Port=5432;Database=galvotor_test;Username=galvotor;Password=galvotor";

        /// <summary>
        /// Returns a fresh settings object parsed from the connection string, so a test may change
        /// it without affecting others.
        /// </summary>
        private static PostgreSQLConnectionObject Settings()
        {
            return new PostgreSQLConnectionStringBuilder { ConnectionString = ConnectionString }.GetConnectionObject();
        }

        /// <summary>
        /// A schema shop with a table customer (2 rows) and a view rich, made anew.
        /// </summary>
        private static void CreateData()
        {
            using (var conn = new NpgsqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // DROP SCHEMA ... CASCADE also removes the table and view left inside it by an
                    // earlier run.
                    cmd.CommandText = "DROP SCHEMA IF EXISTS shop CASCADE; CREATE SCHEMA shop;"
                        + "CREATE TABLE shop.customer (id INTEGER, name VARCHAR(20), balance DOUBLE PRECISION);"
                        + "INSERT INTO shop.customer VALUES (1, 'Ann', 10.5), (2, 'Bob', NULL);"
                        + "CREATE VIEW shop.rich AS SELECT name FROM shop.customer WHERE balance > 5;";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private static IDataProvider CreateProvider(PostgreSQLConnectionObject settings)
        {
            // The settings go through the editor's builder, so the provider gets the string the
            // editor would write.
            var builder = new PostgreSQLConnectionStringBuilder();
            builder.SetConnectionObject(settings);
            var provider = (IDataProvider)Activator.CreateInstance(typeof(PostgreSQLDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = builder.ConnectionString;
            return provider;
        }

        [Fact]
        public void BrowsesTheSchemasTablesViewsAndColumnsOfTheDatabase()
        {
            CreateData();
            var provider = CreateProvider(Settings());

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            Assert.Equal(Settings().Database, database.Name);
            var schemas = database.Schemas.ToList();
            Assert.Contains(schemas, s => s.Name == "public");
            // The system schemas pg_catalog and information_schema are not listed.
            Assert.DoesNotContain(schemas, s => s.Name == "pg_catalog" || s.Name == "information_schema");
            var shop = schemas.Single(s => s.Name == "shop");
            var table = shop.Tables.Single();
            Assert.Equal("customer", table.Name);
            // The fully qualified name is schema and table, each in double quotes.
            Assert.Equal("\"shop\".\"customer\"", table.FullyQualifiedName);
            Assert.Equal("rich", shop.Views.Single().Name);
            Assert.Equal(new[] { "id:1", "name:2", "balance:3" },
                table.Columns.Select(c => c.Name + ":" + c.Ordinal));
        }

        [Fact]
        public void RunsAParameterisedQueryAndTheDefaultSelectOfATable()
        {
            CreateData();
            var provider = CreateProvider(Settings());

            var parameters = new List<CommandParameter> { new CommandParameter { ParameterName = "@id", Value = 2 } };
            using (var reader = provider.GetReader("SELECT name FROM shop.customer WHERE id = @id", parameters))
            {
                Assert.True(reader.Read());
                Assert.Equal("Bob", reader.GetString(0));
                Assert.False(reader.Read());
            }

            var table = provider.GetDatabases().Single().Schemas.Single(s => s.Name == "shop").Tables.Single();
            var select = provider.GetSelectStatement(table, 1);
            // A limit of 1 becomes LIMIT 1.
            Assert.Equal("SELECT * FROM \"shop\".\"customer\" LIMIT 1", select);
            // Reading the table object returns just one of the two rows.
            using (var reader = provider.GetReader(table))
            {
                Assert.True(reader.Read());
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void AWrongPasswordFailsTheConnectionTestWithTheServersError()
        {
            var settings = Settings();
            // Prefixing the real password makes it wrong.
            settings.Password = "wrong-" + settings.Password;

            var response = CreateProvider(settings).TestConnection();

            Assert.False(response.Success);
            // 28P01 is PostgreSQL's SQLSTATE for an invalid password, carried by the
            // PostgresException in the response.
            Assert.Equal("28P01", Assert.IsType<PostgresException>(response.Exception).SqlState);
        }
    }
}
