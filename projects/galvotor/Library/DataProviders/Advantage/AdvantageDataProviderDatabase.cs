/*
 * Presents an Advantage connection as one database holding a single unnamed schema with no views.
 * Its tables come from the provider's table names. The columns of a table are read from the schema
 * table of a reader opened on a select statement for that table. Tables and columns are lazy
 * iterators, so the provider is queried when they are enumerated and not when the schema is built.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Advantage
{
    /// <summary>
    /// The one database of an Advantage connection: one schema whose tables are the connection's
    /// table names; the columns of a table come from the schema table of a query on it.
    /// </summary>
    public class AdvantageDataProviderDatabase : IDataProviderDatabase
    {
        private readonly AdvantageDataProvider _provider;
        private IEnumerable<IDataProviderSchema> _schemas;

        public AdvantageDataProviderDatabase(AdvantageDataProvider provider)
        {
            _provider = provider;
            DataProvider = provider;
            Name = "Advantage";
        }

        public string Name { get; set; }

        public string TechnicalName
        {
            get { return Name; }
        }

        public IDataProvider DataProvider { get; set; }

        /// <summary>
        /// Built on first read; the table names are asked of the server when the tables are
        /// enumerated.
        /// </summary>
        public IEnumerable<IDataProviderSchema> Schemas
        {
            get
            {
                if (_schemas == null)
                {
                    // Names are empty because the connection has exactly one schema.
                    var schema = new DataProviderSchema { Name = string.Empty, TechnicalName = string.Empty, Database = this };
                    // GetTables is an iterator, and Tables keeps it unevaluated. Each enumeration
                    // of Tables asks the provider for the table names again and builds new table
                    // objects.
                    schema.Tables = GetTables(schema);
                    schema.Views = new List<IDataProviderView>();
                    _schemas = new List<IDataProviderSchema> { schema };
                }
                return _schemas;
            }
            set { _schemas = value; }
        }

        private IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema schema)
        {
            foreach (string tableName in _provider.GetTableNames())
            {
                var table = new DataProviderTable
                {
                    Name = tableName,
                    TechnicalName = tableName,
                    FullyQualifiedName = tableName,
                    ParentSchema = schema
                };
                // Columns is also kept lazy, so each enumeration runs the query for this table
                // again.
                table.Columns = GetColumns(table);
                yield return table;
            }
        }

        private IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView table)
        {
            DataTable schemaTable;
            // A new table carrying only the fully qualified name is passed in. The reader is
            // closed before the rows are read, and only its schema table is kept.
            using (IDataReader reader = _provider.GetReader(_provider.GetSelectStatement(new DataProviderTable { FullyQualifiedName = table.FullyQualifiedName }, 1)))
            {
                schemaTable = reader.GetSchemaTable();
            }
            foreach (DataRow row in schemaTable.Rows.Cast<DataRow>())
            {
                // DataType is null when the row does not hold a Type. Nullable is false when the
                // AllowDBNull column is missing or its value is not a bool, for example DBNull.
                yield return new AdvantageDataProviderColumn
                {
                    Name = row["ColumnName"].ToString(),
                    DataType = row["DataType"] as System.Type,
                    Ordinal = System.Convert.ToInt32(row["ColumnOrdinal"]),
                    Nullable = schemaTable.Columns.Contains("AllowDBNull") && row["AllowDBNull"] is bool allowDbNull && allowDbNull,
                    ParentColumnHolder = table
                };
            }
        }
    }
}
