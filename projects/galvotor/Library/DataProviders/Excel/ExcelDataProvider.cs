using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace galvotor.Library.DataProviders.Excel
{
    /// <summary>
    ///     A data provider allowing loading data from xlsx files.
    /// </summary>
    public partial class ExcelDataProvider : galvotor.Library.DataProviders.Base.TabularDataProviderBase, IConnectionStringBuilderProvider
    {
        ExcelConnectionObject connectionObject = new ExcelConnectionObject();

        /// <summary>
        ///     Gets or sets the connection string used.
        /// </summary>
        public override string ConnectionString
        {
            // A fresh builder is made on every get, so the returned string always reflects the
            // current FileLocations.
            get
            {
                var connectionStringBuilder = new ExcelConnectionStringBuilder();

                connectionStringBuilder.SetExcelConnectionObject(connectionObject);
                return connectionStringBuilder.ConnectionString;
            }
            set
            {
                var connectionStringBuilder = new ExcelConnectionStringBuilder();

                connectionStringBuilder.ConnectionString = value;
                // The whole connection object is replaced, so locations from an earlier connection
                // string do not carry over.
                connectionObject = connectionStringBuilder.GetExcelConnectionObject();
            }
        }
        /// <summary>
        ///     Gets or sets the connection timeout - the time to wait before returning an error when attempting to connect to
        ///     a data source.
        /// </summary>
        public override int CommandTimeout { get; set; }

        /// <summary>
        ///     Gets the <see cref="IDataProviderDatabase"/> objects contained by this data provider.
        /// </summary>
        public override IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            // Locations that do not exist on disk are silently left out rather than raising an
            // error.
            var results = connectionObject.FileLocations.Where(l => File.Exists(l)).Select(l => l);
            return GetDatabases(results);
        }
        /// <summary>
        ///     Gets the schemas contained in the specified database.
        /// </summary>
        protected override IEnumerable<IDataProviderSchema> GetSchemas(IDataProviderDatabase database)
        {
            // One schema per workbook found at the database's location, its sheets as tables.
            foreach (var schema in EnumerateSchemas(database))
                yield return schema;
        }
        IEnumerable<IDataProviderTable> CreateTables(IDataProviderSchema schema)
        {
            // The file is opened by schema.Name, not by the loop variable, so the same file is
            // read once per configured location.
            foreach ( var file in connectionObject.FileLocations)
            {
                // ExcelDataReader needs the code-page encodings to read legacy .xls files;
                // registering again on each call is allowed.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

                using (var stream = File.Open(schema.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Auto-detect format, supports:
                    //  - Binary Excel files (2.0-2003 format; *.xls)
                    //  - OpenXml Excel files (2007 format; *.xlsx)

                    using (var reader = ExcelReaderFactory.CreateReader(stream))
                    {
                        while (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                            }
                        }
                    }
                }
            }

            // Sheets are read through but no tables are produced, so every schema comes back with
            // no tables.
            yield break;
        }
        /// <summary>
        ///     Gets a reader that can be used to read the contents of the specified table or view.
        /// </summary>
        public override IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            // The stream is not disposed here because the returned reader keeps reading from it;
            // FileShare.ReadWrite lets the file stay open in another program.
            var stream = File.Open(tableOrView.ParentSchema.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            // Auto-detect format, supports:
            //  - Binary Excel files (2.0-2003 format; *.xls)
            //  - OpenXml Excel files (2007 format; *.xlsx)

            var reader = ExcelReaderFactory.CreateReader(stream);
            var moreToRead = true;
            // Sheets are matched by exact name; the loop stops on the first match or once
            // NextResult reports no more sheets.
            while (reader.Name != tableOrView.Name && moreToRead)
                moreToRead = reader.NextResult();

            if (moreToRead)
                return new ExcelDataReader(reader);

            // A sheet name that matches no sheet gives null, not an exception, and the stream is
            // left open.
            return null;
        }

        /// <summary>
        ///     Creates a <see cref="System.Data.Common.DbConnectionStringBuilder"/> providing information about
        ///     establishing connections to the source data.
        /// </summary>
        public System.Data.Common.DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new ExcelConnectionStringBuilder();
        }

        /// <summary>
        ///     Tests the provider against the current connection string in theis instance.
        /// </summary>
        public override IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                // The list is read here, so the test sees the workbooks found; locations that do
                // not exist are left out of it, and a list without any fails the test.
                var databases = GetDatabases().ToList();
                if (databases.Count == 0)
                {
                    throw new FileNotFoundException("No file found: " + string.Join("|", connectionObject.FileLocations));
                }
                return new Base.DataProviderTestConnectionResponse(
                    true,
                    "Test results: " + string.Join(", ", databases.Select(d => d.Name)),
                    null);
            }
            catch(Exception ex)
            {
                return new Base.DataProviderTestConnectionResponse(ex);
            }
        }
    }
}
