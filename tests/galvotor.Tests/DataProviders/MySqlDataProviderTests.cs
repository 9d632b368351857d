/*
 * Tests MySqlDataProvider against a live MariaDB/MySQL server. The test settings are parsed into a
 * MySqlConnectionObject and written back through the same builder the connection editor uses, so
 * the provider receives the string the editor would produce. The tests check browsing, a
 * parameterised query with the backtick-quoted LIMIT default select, and a wrong password whose
 * server error 1045 sits inside the client's exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.MySql;
using galvotor.Library.DataProviders.MySql.Objects;
using MySql.Data.MySqlClient;
using Xunit;
using ConnectionStringBuilder = galvotor.Library.DataProviders.MySql.Objects.MySqlConnectionStringBuilder;

namespace galvotor.Tests.DataProviders
{
    /// <summary>
    /// MariaDB/MySQL through MySqlDataProvider, on the server that .ci/services.sh starts. The
    /// address is GALVOTOR_MYSQL, written with the connection editor's keys (Server, Port,
    /// Database, Uid, Pwd).
    /// </summary>
    public class MySqlDataProviderTests
    {
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("GALVOTOR_MYSQL")
            ?? "Server=localhost;Port=3306;Database=galvotor_test;Uid=galvotor;Pwd=galvotor";

        /// <summary>
        /// The settings of the test server as the connection editor reads them.
        /// </summary>
        private static MySqlConnectionObject Settings()
        {
            // Each call parses the string anew, so a test can change the returned settings without
            // affecting other tests.
            return new ConnectionStringBuilder { ConnectionString = ConnectionString }.GetConnectionObject();
        }

        /// <summary>
        /// A table mysql_customer (2 rows) and a view mysql_rich in the test database, made anew.
        /// </summary>
        private static void CreateData()
        {
            using (var conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // All four statements go in one command. The view is dropped before the table
                    // it depends on.
                    cmd.CommandText = "DROP VIEW IF EXISTS mysql_rich; DROP TABLE IF EXISTS mysql_customer;"
                        + "CREATE TABLE mysql_customer (id INT, name VARCHAR(20), balance DOUBLE);"
                        + "INSERT INTO mysql_customer VALUES (1, 'Ann', 10.5), (2, 'Bob', NULL);"
                        + "CREATE VIEW mysql_rich AS SELECT name FROM mysql_customer WHERE balance > 5;";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The provider as a configured connection makes it, with the string the connection
        /// editor's builder writes for the given settings.
        /// </summary>
        private static IDataProvider CreateProvider(MySqlConnectionObject settings)
        {
            // The settings object goes through the editor's builder, and the builder's string, not
            // the raw environment value, reaches the provider.
            var builder = new ConnectionStringBuilder();
            builder.SetConnectionObject(settings);
            var provider = (IDataProvider)Activator.CreateInstance(typeof(MySqlDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = builder.ConnectionString;
            return provider;
        }

        [Fact]
        public void BrowsesTheTablesViewsAndColumnsOfTheDatabase()
        {
            CreateData();
            var provider = CreateProvider(Settings());

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            // The single database listed is the one named in the settings.
            Assert.Equal(Settings().Database, database.Name);
            var schema = database.Schemas.Single();
            var table = schema.Tables.Single(t => t.Name == "mysql_customer");
            Assert.Equal("mysql_rich", schema.Views.Single(v => v.Name.StartsWith("mysql_")).Name);
            // System tables such as the information schema's COLUMNS are not listed among the
            // tables.
            Assert.DoesNotContain(schema.Tables, t => t.Name == "COLUMNS");
            // Ordinals here start at 1.
            Assert.Equal(new[] { "id:1", "name:2", "balance:3" },
                table.Columns.Select(c => c.Name + ":" + c.Ordinal));
        }

        [Fact]
        public void RunsAParameterisedQueryAndTheDefaultSelectOfATable()
        {
            CreateData();
            var provider = CreateProvider(Settings());

            var parameters = new List<CommandParameter> { new CommandParameter { ParameterName = "@id", Value = 2 } };
            using (var reader = provider.GetReader("SELECT name FROM mysql_customer WHERE id = @id", parameters))
            {
                Assert.True(reader.Read());
                Assert.Equal("Bob", reader.GetString(0));
                Assert.False(reader.Read());
            }

            var database = provider.GetDatabases().Single();
            var table = database.Schemas.Single().Tables.Single(t => t.Name == "mysql_customer");
            var select = provider.GetSelectStatement(table, 100);
            // Names are quoted with backticks as database.table, and the row limit becomes LIMIT
            // 100.
            Assert.Equal("SELECT * FROM `" + database.Name + "`.`mysql_customer` LIMIT 100", select);
            var names = new List<string>();
            using (var reader = provider.GetReader(select))
                while (reader.Read()) names.Add(reader.GetString(1));
            Assert.Equal(new[] { "Ann", "Bob" }, names);
        }

        [Fact]
        public void AWrongPasswordFailsTheConnectionTestWithTheServersError()
        {
            var settings = Settings();
            settings.Pwd = "wrong-" + settings.Pwd;

            var response = CreateProvider(settings).TestConnection();

            Assert.False(response.Success);
            // the client wraps the server's "access denied" (1045) in its authentication error
            var error = Assert.IsType<MySqlException>(response.Exception);
            // 1045 is the server's access-denied number, carried by the inner MySqlException.
            Assert.Equal(1045, Assert.IsType<MySqlException>(error.InnerException).Number);
        }
    }
}
