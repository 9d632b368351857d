using galvotor.Library.DataProviders.Base;
using galvotor.Library.Filesystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace galvotor.Library.DataProviders.TextFixedLength
{
    public class TextFixedLengthDataProvider : TabularDataProviderBase, IConnectionStringBuilderProvider
    {
        private TextFixedLengthConnectionObject connectionObject = new TextFixedLengthConnectionObject();

        public TextFixedLengthDataProvider()
        {
            
        }

        /// <summary>
        /// The connection object is the only stored state. Both accessors pass through a fresh
        /// builder, so the getter returns whatever the setter last parsed.
        /// </summary>
        public override string ConnectionString
        {
            get
            {
                TextFixedLengthConnectionStringBuilder temp = new TextFixedLengthConnectionStringBuilder();
                temp.SetTextConnectionObject(connectionObject);
                return temp.ConnectionString;
            }
            set
            {
                TextFixedLengthConnectionStringBuilder temp = new TextFixedLengthConnectionStringBuilder();
                temp.ConnectionString = value;
                connectionObject = temp.GetTextConnectionObject();
            }
        }

        /// <summary>
        /// Reading or setting a timeout always throws, because file reads here have no timeout.
        /// </summary>
        public override int CommandTimeout
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            return base.GetDatabases(connectionObject.FileLocations);
        }

        /// <summary>
        /// Each database yields exactly one schema, named "Text". That schema has no views.
        /// </summary>
        protected override IEnumerable<IDataProviderSchema> GetSchemas(IDataProviderDatabase database)
        {
            DataProviderSchema schema = new DataProviderSchema();
            schema.Database = database;
            schema.Name = "Text";
            schema.TechnicalName = "Text";
            schema.Tables = this.GetTables(schema);
            schema.Views = Enumerable.Empty<IDataProviderView>();
            yield return schema;
        }

        /// <summary>
        /// Each file matching the database's location becomes one table, keyed by its full path.
        /// Columns stay empty here, so GetReader relies on the columns carried by the table it is
        /// handed.
        /// </summary>
        private IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema schema)
        {
            // This is lazy: the files are looked up when Tables is enumerated, not when the schema
            // is built.
            foreach (System.IO.FileInfo file in DirectoryHelper.FindFilesMultiProcess(schema.Database.TechnicalName))
            {
                DataProviderTable data = new DataProviderTable();
                data.ParentSchema = schema;
                data.Name = file.FullName;
                data.TechnicalName = file.FullName;
                data.FullyQualifiedName = GetTableOrViewQualifiedName(data.TechnicalName, schema.TechnicalName, schema.Database.TechnicalName);
                data.Columns = Enumerable.Empty<IDataProviderColumn>();
                yield return data;
            }
        }

        public override IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            string rowFilter = null;
            // The row filter comes from the "TabularData_RowFilter" extended property (set by the
            // tabular converter). A missing or null entry means every record is read.
            if (this.ExtendedProperties.ContainsKey("TabularData_RowFilter") && this.ExtendedProperties["TabularData_RowFilter"] != null)
            {
                rowFilter = this.ExtendedProperties["TabularData_RowFilter"].ToString();
            }

            return new TextFixedLengthDataReader(tableOrView, this.connectionObject, rowFilter);
        }

        public System.Data.Common.DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new TextFixedLengthConnectionStringBuilder();
        }

        /// <summary>
        /// Any exception thrown while listing databases and their files is returned as a failed
        /// response instead of propagating; so is a list without any file.
        /// </summary>
        public override IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                // The files (the tables of each location) are read here, inside the try.
                List<string> files = this.GetDatabases().SelectMany(d => d.Schemas).SelectMany(s => s.Tables).Select(t => t.Name).ToList();
                if (files.Count == 0)
                {
                    throw new System.IO.FileNotFoundException("No file found: " + string.Join("|", connectionObject.FileLocations));
                }
                return new DataProviderTestConnectionResponse(true, "Success: " + string.Join(", ", files), null);
            }
            catch (Exception ex)
            {
                return new DataProviderTestConnectionResponse(ex);
            }
        }
    }
}
