using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;
using galvotor.Library.DataProviders.Base;

namespace galvotor.Library.DataProviders.Firebird
{
    /// <summary>
    /// Provider for a Firebird database over the Firebird ADO.NET client (the connection string is
    /// the client's: DataSource, Port, Database, User, Password, ...). Firebird has no schemas: the
    /// database has one schema without a name holding the user tables and views of RDB$RELATIONS;
    /// a table's columns are those of a query on it. Names are quoted with double quotes and the
    /// row limit is written as FIRST.
    /// </summary>
    public class FirebirdDataProvider : DbProviderFactoryDataProvider
    {
        public FirebirdDataProvider() : base(FirebirdClientFactory.Instance)
        {
        }

        /// <summary>
        /// The database of the connection string; the connection that names it is closed once the
        /// database is returned (its schema asks for connections of its own).
        /// </summary>
        public override IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            using (DbConnection connection = GetOpenConnection())
            {
                yield return CreateDataProviderDatabase(connection, connection.Database);
            }
        }

        public override string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            string first = maxItems > 0 ? string.Format("FIRST {0} ", maxItems) : string.Empty;
            return "SELECT " + first + "* FROM " + GetTableOrViewQualifiedName(item.TechnicalName, null, null);
        }

        /// <summary>
        /// "NAME" with embedded quotes doubled; a query reaches only the connected database.
        /// </summary>
        protected override string GetTableOrViewQualifiedName(string tableOrViewName, string schemaName, string databaseName)
        {
            return "\"" + (tableOrViewName ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
        {
            DataProviderSchema schema = new DataProviderSchema
            {
                Name = string.Empty,
                TechnicalName = string.Empty,
                Database = database
            };
            schema.Tables = GetTables(schema, connection);
            schema.Views = GetViews(schema, connection);
            yield return schema;
        }

        protected override IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema schema, DbConnection connection)
        {
            foreach (string name in GetRelationNames(false))
            {
                var table = new DataProviderTable
                {
                    Name = name,
                    TechnicalName = name,
                    FullyQualifiedName = GetTableOrViewQualifiedName(name, null, null),
                    ParentSchema = schema
                };
                table.Columns = GetColumns(table, connection);
                yield return table;
            }
        }

        protected override IEnumerable<IDataProviderView> GetViews(IDataProviderSchema schema, DbConnection connection)
        {
            foreach (string name in GetRelationNames(true))
            {
                var view = new DataProviderView
                {
                    Name = name,
                    TechnicalName = name,
                    FullyQualifiedName = GetTableOrViewQualifiedName(name, null, null),
                    ParentSchema = schema
                };
                view.Columns = GetColumns(view, connection);
                yield return view;
            }
        }

        /// <summary>
        /// The names of the user tables or views, in name order; read before the first is returned,
        /// so the connection is free for the queries of each.
        /// </summary>
        private List<string> GetRelationNames(bool views)
        {
            var names = new List<string>();
            using (IDataReader reader = GetReader("SELECT TRIM(RDB$RELATION_NAME) FROM RDB$RELATIONS"
                + " WHERE COALESCE(RDB$SYSTEM_FLAG, 0) = 0 AND RDB$VIEW_BLR IS " + (views ? "NOT NULL" : "NULL")
                + " ORDER BY 1"))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            return names;
        }

        /// <summary>
        /// Name, position and type of each column, from the schema table of a query on the table
        /// that returns no row.
        /// </summary>
        protected override IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView columnHolder, DbConnection connection)
        {
            var columns = new List<IDataProviderColumn>();
            using (IDataReader reader = GetReader("SELECT FIRST 0 * FROM " + GetTableOrViewQualifiedName(columnHolder.TechnicalName, null, null)))
            {
                foreach (DataRow row in reader.GetSchemaTable().Rows)
                {
                    columns.Add(new DataProviderColumn
                    {
                        Name = row["ColumnName"].ToString(),
                        TechnicalName = row["ColumnName"].ToString(),
                        Ordinal = System.Convert.ToInt32(row["ColumnOrdinal"]),
                        DataType = row["DataType"] as System.Type,
                        ParentColumnHolder = columnHolder
                    });
                }
            }
            return columns;
        }
    }
}
