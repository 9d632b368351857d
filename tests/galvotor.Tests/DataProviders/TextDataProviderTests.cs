/*
 * These tests check the delimited text provider on CSV files written to a fresh folder. The
 * provider is set up with a ';' delimiter and a wildcard location. Each matching file becomes a
 * table under one database, named after the location, with one schema named "(arbitrary)". Its
 * default SELECT reads columns named Column0 onward, handles quoted fields and skips comment
 * lines. GetReader accepts only SELECT * of a table it knows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Text;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    public class TextDataProviderTests
    {
        static TextDataProvider CreateProvider(string location)
        {
            var connection = new TextConnectionObject { Delimiter = ';' };
            connection.FileLocations.Add(location);
            var builder = new TextConnectionStringBuilder();
            builder.SetTextConnectionObject(connection);
            // Unlike the SQLite provider, this one is built directly and given its connection
            // string without an Init call.
            return new TextDataProvider { ConnectionString = builder.ConnectionString };
        }

        [Fact]
        public void ReadsTheCsvFilesOfALocationThroughTheDefaultSelect()
        {
            var dir = TestFiles.NewFolder("csv");
            // The first field in quotes holds the delimiter, and the second escapes its quotes by
            // doubling them. The "# a comment" line does not appear in the rows read back.
            File.WriteAllText(Path.Combine(dir, "a.csv"), "1;\"Ann; Jr.\";\"says \"\"hi\"\"\"\n# a comment\n2;Bob;x\n");
            File.WriteAllText(Path.Combine(dir, "b.csv"), "3;Cy;y\n");
            // notes.txt does not match *.csv, so it must not turn into a table.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a table");
            var location = Path.Combine(dir, "*.csv");
            var provider = CreateProvider(location);

            var database = provider.GetDatabases().Single();
            Assert.Equal(location, database.Name);
            var schema = database.Schemas.Single();
            Assert.Equal("(arbitrary)", schema.Name);
            var tables = schema.Tables.OrderBy(t => t.Name).ToList();
            // Table names are full file paths, sorted here because the order of the tables is not
            // asserted.
            Assert.Equal(new[] { Path.Combine(dir, "a.csv"), Path.Combine(dir, "b.csv") }, tables.Select(t => t.Name));

            var select = provider.GetSelectStatement(tables[0], 100);
            // The default SELECT is a three-part name with each part in brackets. The row count of
            // 100 adds nothing to it.
            Assert.Equal("SELECT * FROM [" + location + "].[(arbitrary)].[" + tables[0].Name + "]", select);
            var rows = new List<string>();
            using (var reader = provider.GetReader(select))
            {
                Assert.Equal(new[] { "Column0", "Column1", "Column2" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            }
            // Only a.csv is read, so b.csv's "3;Cy;y" is absent.
            Assert.Equal(new[] { "1|Ann; Jr.|says \"hi\"", "2|Bob|x" }, rows);
        }

        [Fact]
        public void OnlySelectAllOfAKnownFileIsAccepted()
        {
            var dir = TestFiles.NewFolder("csv");
            File.WriteAllText(Path.Combine(dir, "a.csv"), "1;Ann\n");
            var provider = CreateProvider(Path.Combine(dir, "*.csv"));

            // A column list is refused as a syntax error. A bracketed name that matches no table
            // throws a plain Exception whose message contains that name.
            Assert.Throws<SyntaxErrorException>(() => provider.GetReader("SELECT Column0 FROM [a.csv]"));
            var unknown = Assert.Throws<Exception>(() => provider.GetReader("SELECT * FROM [elsewhere.csv]"));
            Assert.Contains("[elsewhere.csv]", unknown.Message);
        }
    }
}
