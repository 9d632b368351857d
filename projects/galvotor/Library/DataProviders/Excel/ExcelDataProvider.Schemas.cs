/*
 * Lists the files found for a database as schemas of an Excel provider, each named by the file's
 * full path, and lists each workbook's worksheets as that schema's tables. Tables are produced by
 * an iterator, so a workbook is opened and read only when a schema's Tables is enumerated, and
 * again on every later enumeration. Tables carry no columns and schemas carry no views.
 */
using galvotor.Library.DataProviders.Base;
using galvotor.Library.Filesystem;
using ExcelDataReader;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace galvotor.Library.DataProviders.Excel
{
    public partial class ExcelDataProvider : TabularDataProviderBase, IConnectionStringBuilderProvider
    {
        // https://stackoverflow.com/questions/34734245/reading-an-excel-file-with-netcoreapp1-0
        public System.Collections.Generic.IEnumerable<IDataProviderSchema> EnumerateSchemas(IDataProviderDatabase database)
        {
            // The database's technical name is used as a file path or pattern, and every file
            // matching it becomes one schema.
            var files = DirectoryHelper.FindFilesMultiProcess(database.TechnicalName);
            foreach (var file in files)
            {
                var schema = new DataProviderSchema();
                schema.Database = database;
                schema.Name = file.FullName;
                schema.TechnicalName = schema.Name;
                // CreateTables is lazy, so nothing opens here; the file stays open until
                // enumeration of Tables ends or is disposed.
                schema.Tables = CreateTables(schema);
                schema.Views = Enumerable.Empty<IDataProviderView>();
                yield return schema;
            }

        }

        private System.Collections.Generic.IEnumerable<IDataProviderTable> CreateTables(DataProviderSchema schema)
        {
            // https://stackoverflow.com/questions/37560696/how-to-register-encoding-provider-for-microsoft-data-openxml-reader
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // FileShare.ReadWrite lets the open succeed while another process holds the workbook
            // open for writing.
            using var stream = File.Open(schema.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using var reader = ExcelReaderFactory.CreateReader(stream);
            // The reader starts on the first sheet, so the body runs before NextResult; every
            // workbook that opens yields at least one table.
            do
            {
                var dataProviderTable = new DataProviderTable();
                dataProviderTable.ParentSchema = schema;
                dataProviderTable.Name = reader.Name;
                dataProviderTable.TechnicalName = dataProviderTable.Name;
                // The qualified name is built from the sheet name, the file path and the
                // database's technical name.
                dataProviderTable.FullyQualifiedName = this.GetTableOrViewQualifiedName(dataProviderTable.TechnicalName, schema.TechnicalName, schema.Database.TechnicalName);
                dataProviderTable.Columns = Enumerable.Empty<IDataProviderColumn>();
                yield return dataProviderTable;
            }
            while (reader.NextResult());
        }
    }
}
