/*
 * These tests check the fixed-length text provider, which cuts each record out of a block of
 * consecutive lines. The caller supplies the column layout by setting the table's columns. Each
 * column gives the line within the record, a start position and a length, and the tests read rows
 * through GetReader(table). They cover records that span several lines, gaps in column ordinals,
 * one table per configured file, a connection test with no files, and the row filter taken from
 * ExtendedProperties.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataProviders.TextFixedLength;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    public class TextFixedLengthDataProviderTests
    {
        static TextFixedLengthDataProvider CreateProvider(string file, int linesPerRecord, params string[] moreLocations)
        {
            var connection = new TextFixedLengthConnectionObject { LinesPerTextBlock = linesPerRecord.ToString() };
            connection.FileLocations.Add(file);
            connection.FileLocations.AddRange(moreLocations);
            var builder = new TextFixedLengthConnectionStringBuilder();
            builder.SetTextConnectionObject(connection);
            return new TextFixedLengthDataProvider { ConnectionString = builder.ConnectionString };
        }

        /// <summary>
        /// LineNumber counts from 0 within a record, and StartPosition counts from 0 within that
        /// line.
        /// </summary>
        static DataProviderFixedLenghtColumn Column(int ordinal, string name, System.Type type, int line, int start, int length)
        {
            return new DataProviderFixedLenghtColumn { Ordinal = ordinal, Name = name, DataType = type, LineNumber = line, StartPosition = start, Length = length };
        }

        static List<string> ReadAll(IDataProvider provider, IDataProviderTableOrView table)
        {
            var rows = new List<string>();
            using (var reader = provider.GetReader(table))
                while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            return rows;
        }

        [Fact]
        public void ReadsRecordsOfSeveralLinesByLineStartAndLength()
        {
            var file = Path.Combine(TestFiles.NewFolder("fixed"), "orders.txt");
            // Trace: the first record is "H01Ann" and "D  12". Code takes chars 0–2, "H01". Name
            // asks for 10 chars from 3 but only "Ann" is there. Amount takes 4 chars from 1 on the
            // second line, giving "  12". The second record's blank "    " reads as 0.
            File.WriteAllText(file, "H01Ann\nD  12\nH02Bob\nD    \n");
            var provider = CreateProvider(file, 2);

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            var schema = database.Schemas.Single();
            // The schema is named "Text", and the single table is named by the file's path.
            Assert.Equal("Text", schema.Name);
            var table = (DataProviderTable)schema.Tables.Single();
            Assert.Equal(file, table.Name);

            // The caller supplies the layout, as the tabular converter does.
            table.Columns = new IDataProviderColumn[]
            {
                Column(0, "Code", typeof(string), 0, 0, 3),
                Column(1, "Name", typeof(string), 0, 3, 10),
                Column(2, "Amount", typeof(int), 1, 1, 4),
            };
            Assert.Equal(new[] { "H01|Ann|  12", "H02|Bob|0" }, ReadAll(provider, table));
        }

        [Fact]
        public void AGapInTheColumnOrdinalsReadsAsAnEmptyColumn()
        {
            var file = Path.Combine(TestFiles.NewFolder("fixed"), "gap.txt");
            File.WriteAllText(file, "H01Ann\n");
            var provider = CreateProvider(file, 1);
            var table = (DataProviderTable)provider.GetDatabases().Single().Schemas.Single().Tables.Single();
            // Ordinal 1 has no column. FieldCount still covers 0 to 2, and the gap yields an empty
            // middle value, so the row is "H01||Ann".
            table.Columns = new IDataProviderColumn[] { Column(0, "Code", typeof(string), 0, 0, 3), Column(2, "Name", typeof(string), 0, 3, 3) };

            Assert.Equal(new[] { "H01||Ann" }, ReadAll(provider, table));
        }

        [Fact]
        public void EachConfiguredFileIsReadAsItsOwnTable()
        {
            var first = Path.Combine(TestFiles.NewFolder("fixed"), "first.txt");
            File.WriteAllText(first, "A1\n");
            var folder = TestFiles.NewFolder("fixed");
            File.WriteAllText(Path.Combine(folder, "second.txt"), "B2\nB3\n");
            // The named file and the wildcard each become their own database with one table. The
            // assertions rely on the first location's table coming first.
            var provider = CreateProvider(first, 1, Path.Combine(folder, "*.txt"));

            var tables = provider.GetDatabases().Select(d => (DataProviderTable)d.Schemas.Single().Tables.Single()).ToList();
            foreach (var table in tables) table.Columns = new IDataProviderColumn[] { Column(0, "Line", typeof(string), 0, 0, 2) };

            Assert.Equal(new[] { "A1" }, ReadAll(provider, tables[0]));
            Assert.Equal(new[] { "B2", "B3" }, ReadAll(provider, tables[1]));
        }

        [Fact]
        public void TheTestFailsWhenTheLocationsHoldNoFile()
        {
            var folder = TestFiles.NewFolder("fixed");

            // Neither a named file that is missing nor a wildcard that matches nothing counts as a
            // source, and the connection test reports FileNotFoundException.
            var response = CreateProvider(Path.Combine(folder, "missing.txt"), 1, Path.Combine(folder, "*.txt")).TestConnection();

            Assert.False(response.Success);
            Assert.IsType<FileNotFoundException>(response.Exception);
        }

        [Fact]
        public void TheTabularConvertersRowFilterSelectsTheLines()
        {
            var file = Path.Combine(TestFiles.NewFolder("fixed"), "lines.txt");
            File.WriteAllText(file, "A1\nB2\na3\n");
            var provider = CreateProvider(file, 1);
            var table = (DataProviderTable)provider.GetDatabases().Single().Schemas.Single().Tables.Single();
            table.Columns = new IDataProviderColumn[] { Column(0, "Line", typeof(string), 0, 0, 2) };

            // The key is read from ExtendedProperties when the reader is built. As the expected
            // rows show, "^a" keeps both "A1" and "a3" but drops "B2".
            provider.ExtendedProperties["TabularData_RowFilter"] = "^a";

            Assert.Equal(new[] { "A1", "a3" }, ReadAll(provider, table));
        }
    }
}
