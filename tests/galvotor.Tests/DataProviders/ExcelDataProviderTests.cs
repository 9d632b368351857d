/*
 * Tests ExcelDataProvider on a workbook written with EPPlus. The provider's connection string
 * comes from an ExcelConnectionObject listing the workbook files. Each workbook shows up as a
 * database with a single schema, both named by the file path, with one table per worksheet. A
 * missing file makes TestConnection report failure instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using galvotor.Library.DataProviders.Excel;
using OfficeOpenXml;
using Xunit;

namespace galvotor.Tests.DataProviders
{
    public class ExcelDataProviderTests
    {
        /// <summary>
        /// The file paths go into a connection object, and the builder turns that object into the
        /// provider's connection string.
        /// </summary>
        static ExcelDataProvider CreateProvider(params string[] locations)
        {
            var connection = new ExcelConnectionObject();
            connection.FileLocations.AddRange(locations);
            var builder = new ExcelConnectionStringBuilder();
            builder.SetExcelConnectionObject(connection);
            return new ExcelDataProvider { ConnectionString = builder.ConnectionString };
        }

        [Fact]
        public void ReadsTheSheetsOfAWorkbookThroughTheDefaultSelect()
        {
            var file = Path.Combine(TestFiles.NewFolder("excel"), "book.xlsx");
            using (var package = new ExcelPackage(new FileInfo(file)))
            {
                var customers = package.Workbook.Worksheets.Add("Customers");
                customers.Cells["A1"].Value = "Id";
                customers.Cells["B1"].Value = "Name";
                customers.Cells["A2"].Value = 1;
                customers.Cells["B2"].Value = "Ann";
                package.Workbook.Worksheets.Add("Orders").Cells["A1"].Value = "none";
                package.Save();
            }
            // A missing file is listed next to the real one. The test still succeeds and only one
            // database appears, so missing files are left out of browsing.
            var provider = CreateProvider(file, Path.Combine(Path.GetDirectoryName(file), "missing.xlsx"));

            Assert.True(provider.TestConnection().Success);
            var database = provider.GetDatabases().Single();
            Assert.Equal(file, database.Name);
            var schema = database.Schemas.Single();
            Assert.Equal(file, schema.Name);
            Assert.Equal(new[] { "Customers", "Orders" }, schema.Tables.Select(t => t.Name));

            var select = provider.GetSelectStatement(schema.Tables.First(), 100);
            // Database and schema are both the file path, in brackets, and the row limit of 100
            // does not appear in the statement.
            Assert.Equal("SELECT * FROM [" + file + "].[" + file + "].[Customers]", select);
            var rows = new List<string>();
            using (var reader = provider.GetReader(select))
            {
                // Columns are named by the sheet's column letters, so the header row comes back as
                // an ordinary data row ("Id|Name").
                Assert.Equal(new[] { "A", "B" }, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName));
                while (reader.Read()) rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue)));
            }
            Assert.Equal(new[] { "Id|Name", "1|Ann" }, rows);
        }

        [Fact]
        public void TheTestFailsWhenTheConfiguredWorkbookIsMissing()
        {
            // With only a missing workbook configured, the failure comes back in the response
            // rather than as a thrown exception.
            var response = CreateProvider(Path.Combine(TestFiles.NewFolder("excel"), "missing.xlsx")).TestConnection();

            Assert.False(response.Success);
            Assert.IsType<FileNotFoundException>(response.Exception);
        }
    }
}
