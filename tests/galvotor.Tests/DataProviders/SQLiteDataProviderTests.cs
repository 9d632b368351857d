/*
 * These tests check the SQLite provider against small database files made on the fly.
 * CreateDatabase writes a fresh file, and CreateProvider builds the provider in a set order:
 * create it by type, call Init, then assign the connection string that the builder produced. The
 * tests use the provider to browse the file's schema, run a parameterised query, build and run the
 * default SELECT of a table, and refuse a file that does not exist. One test reads straight from a
 * raw SQLiteConnection through the off-site reader wrapper, without any provider.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.SQLite;
using galvotor.Library.DataProviders.SQLite.Objects;
using Xunit;
using ConnectionStringBuilder = galvotor.Library.DataProviders.SQLite.Objects.SQLiteConnectionStringBuilder;

namespace galvotor.Tests.DataProviders
{
    public class SQLiteDataProviderTests
    {
        /// <summary>
        /// A database file with a table customer (2 rows) and a view rich.
        /// </summary>
        internal static string CreateDatabase()
        {
            // Each call gets its own new folder, so tests never share or overwrite a database
            // file, and opening the connection creates shop.db.
            var file = Path.Combine(TestFiles.NewFolder("sqlite"), "shop.db");
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // All three statements run in one ExecuteNonQuery call. Bob's balance is NULL,
                    // so "balance > 5" is not true for him and the view rich holds only Ann.
                    cmd.CommandText = "CREATE TABLE customer (id INTEGER, name TEXT, balance REAL);"
                        + "INSERT INTO customer VALUES (1, 'Ann', 10.5), (2, 'Bob', NULL);"
                        + "CREATE VIEW rich AS SELECT name FROM customer WHERE balance > 5;";
                    cmd.ExecuteNonQuery();
                }
            }
            return file;
        }

        /// <summary>
        /// The provider as a configured connection makes it: created, initialised, then given the
        /// string that the connection editor's builder wrote.
        /// </summary>
        internal static IDataProvider CreateProvider(string file)
        {
            // This is the project's own builder under an alias, not the System.Data.SQLite class
            // with the same name. It writes the string the way the connection editor does.
            var builder = new ConnectionStringBuilder();
            builder.SetConnectionObject(new SQLiteConnectionObject { DataSource = file });
            // Creating the provider by type needs a public parameterless constructor. Init comes
            // before ConnectionString, as it does for a configured connection.
            var provider = (IDataProvider)Activator.CreateInstance(typeof(SQLiteConnectionDataProvider));
            provider.Init(DataProviderContext.Instance);
            provider.ConnectionString = builder.ConnectionString;
            return provider;
        }

        [Fact]
        public void TheOffSiteReaderGivesDBNullForAnEmptyDateColumn()
        {
            var file = Path.Combine(TestFiles.NewFolder("sqlite"), "dates.db");
            using (var conn = new SQLiteConnection("Data Source=" + file))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The made column is declared DATETIME and holds NULL, which is the case the
                    // wrapper must turn into DBNull.
                    cmd.CommandText = "CREATE TABLE t (id INTEGER, made DATETIME); INSERT INTO t VALUES (1, NULL);";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "SELECT id, made FROM t";
                    using (var reader = new galvotor.OffSite.Tools.DataReaders.OffSiteDbDataReaderWrapper(cmd.ExecuteReader()))
                    {
                        Assert.True(reader.Read());
                        var values = new object[2];
                        // GetValues fills an array sized to the two selected columns, so index 1
                        // is the made column.
                        reader.GetValues(values);
                        Assert.Equal(DBNull.Value, values[1]);
                    }
                }
            }
        }

        [Fact]
        public void BrowsesTheTablesViewsAndColumnsOfAnSQLiteFile()
        {
            var provider = CreateProvider(CreateDatabase());

            Assert.True(provider.TestConnection().Success);
            // A single SQLite file shows up as one database with one schema, named "main".
            var schema = provider.GetDatabases().Single().Schemas.Single();
            Assert.Equal("main", schema.Name);
            var table = schema.Tables.Single();
            Assert.Equal("customer", table.Name);
            Assert.Equal("rich", schema.Views.Single().Name);
            // The declared types map as INTEGER to Int64, TEXT to String and REAL to Double. The
            // columns are sorted by Ordinal because the order in which the provider lists them is
            // not asserted.
            Assert.Equal(new[] { "id:Int64", "name:String", "balance:Double" },
                table.Columns.OrderBy(c => c.Ordinal).Select(c => c.Name + ":" + c.DataType.Name));
        }

        [Fact]
        public void RunsAParameterisedQueryAndTheDefaultSelectOfATable()
        {
            var provider = CreateProvider(CreateDatabase());

            // The parameter name keeps the @ prefix so it matches the placeholder in the SQL. id 2
            // matches only Bob, so a second Read returns false.
            var parameters = new List<CommandParameter> { new CommandParameter { ParameterName = "@id", Value = 2 } };
            using (var reader = provider.GetReader("SELECT name FROM customer WHERE id = @id", parameters))
            {
                Assert.True(reader.Read());
                Assert.Equal("Bob", reader.GetString(0));
                Assert.False(reader.Read());
            }

            var table = provider.GetDatabases().Single().Schemas.Single().Tables.Single();
            var select = provider.GetSelectStatement(table, 100);
            Assert.Equal("SELECT * FROM \"main\".\"customer\" LIMIT 100", select);
            var names = new List<string>();
            using (var reader = provider.GetReader(select))
                while (reader.Read()) names.Add(reader.GetString(1));
            Assert.Equal(new[] { "Ann", "Bob" }, names);
            Assert.Equal("SELECT * FROM \"main\".\"customer\"", provider.GetSelectStatement(table, 0));
        }

        [Fact]
        public void AMissingDatabaseFileFailsTheConnectionTestAndIsNotCreated()
        {
            // The folder exists but missing.db is never written.
            var file = Path.Combine(TestFiles.NewFolder("sqlite"), "missing.db");

            var response = CreateProvider(file).TestConnection();

            Assert.False(response.Success);
            Assert.NotNull(response.Exception);
            // SQLiteConnection creates a missing file on open by default, so this checks that the
            // connection test leaves no empty database behind.
            Assert.False(File.Exists(file));
        }
    }
}
