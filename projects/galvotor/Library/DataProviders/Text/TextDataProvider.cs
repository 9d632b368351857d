/*
 * Reads delimited text files as if they were database tables, with settings carried in a
 * connection string. The ConnectionString setter parses the string into the shared connection
 * object, which GetDatabases and GetReader then read. Each configured file location becomes a
 * database holding one schema, and that schema's tables are the files found for the location.
 * GetReader opens a table's file by its full path and reads it row by row, using the connection's
 * encoding and CSV characters.
 */
using galvotor.Library.DataProviders;
using galvotor.Library.DataProviders.Base;
using galvotor.Library.DataReaders;
using galvotor.Library.Filesystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace galvotor.Library.DataProviders.Text
{
    /// <summary>
    /// Exposes each configured location (a file or a pattern such as folder/*.csv) as a database
    /// holding one schema, "(arbitrary)", whose tables are the files matching it; views are always
    /// empty.
    /// </summary>
    public class TextDataProvider : TabularDataProviderBase, IConnectionStringBuilderProvider
    {
        /// <summary>
        /// Holds the settings used by every other member; it is replaced as a whole whenever
        /// ConnectionString is set.
        /// </summary>
        TextConnectionObject connection = new TextConnectionObject();

        public TextDataProvider() : base()
        {
            
        }
        
        public override string ConnectionString
        {
            get
            {
                // The builder turns the current connection object into its string form, so the
                // getter shows whatever the setter or the default object holds.
                TextConnectionStringBuilder tcsb = new TextConnectionStringBuilder();
                tcsb.SetTextConnectionObject(connection);
                return tcsb.ConnectionString;
            }
            set
            {
                TextConnectionStringBuilder tcsb = new TextConnectionStringBuilder();
                tcsb.ConnectionString = value;
                // Any setting the string leaves out is gone, because the previous object is
                // discarded rather than merged.
                connection = tcsb.GetTextConnectionObject();
            }
        }

        public override int CommandTimeout { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public override IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            // Each location's text later serves as the database TechnicalName, which GetTables
            // uses as the file search pattern.
            return base.GetDatabases(connection.FileLocations);
        }

        protected override IEnumerable<IDataProviderSchema> GetSchemas(IDataProviderDatabase database)
        {
            /* TextDataProvider has a notion of schema: arbitrary */
            DataProviderSchema dps = new DataProviderSchema();
            dps.Database = database;
            dps.Name = "(arbitrary)";
            dps.TechnicalName = "(arbitrary)";
            // Tables is a lazy iterator, so the file search runs only when it is enumerated, and
            // again on every enumeration.
            dps.Tables = GetTables(dps);
            dps.Views = Enumerable.Empty<IDataProviderView>();
            yield return dps;
        }

        IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema dps)
        {
            /* Get the files (these are the tables of TextDataProvider) */
            foreach (FileInfo fi in DirectoryHelper.FindFilesMultiProcess(dps.Database.TechnicalName))
            {
                /* Prepare a DataProviderTable object */
                DataProviderTable dbt = new DataProviderTable();
                dbt.ParentSchema = dps;
                // Name and TechnicalName both hold the full path, which GetReader opens directly.
                dbt.Name = fi.FullName;
                dbt.TechnicalName = fi.FullName;
                dbt.FullyQualifiedName = GetTableOrViewQualifiedName(dbt.TechnicalName, dps.TechnicalName, dps.Database.TechnicalName);
                // No header is read here, so tables list no columns.
                dbt.Columns = Enumerable.Empty<IDataProviderColumn>();
                yield return dbt;
            }           
        }

        public override IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            // Code page 1252 applies unless the connection names another encoding.
            Encoding encoding = Encoding.GetEncoding(1252);
            if (!string.IsNullOrEmpty(connection.Encoding))
            {
                encoding = Encoding.GetEncoding(connection.Encoding);
            }
            // The false argument means there is no header row, so a file's first line comes back
            // as data; the reader owns the opened stream.
            return new DataReaderWrapper(new CsvReader(new StreamReader(tableOrView.Name, encoding),
                false, connection.Delimiter, connection.Quote, connection.Escape, connection.Comment, ValueTrimmingOptions.None));
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new TextConnectionStringBuilder();
        }

        public override IDataProviderTestConnectionResponse TestConnection()
        {
            throw new NotImplementedException();
        }
    }
}
