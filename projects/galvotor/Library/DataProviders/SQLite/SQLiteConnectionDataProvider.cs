using galvotor.Library.DataProviders.Base;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace galvotor.Library.DataProviders.SQLite
{
    /// <summary>
    /// Provider for an SQLite database file. It holds one connection: the one it is given, the
    /// one the delegate returns, or one made from the connection string (see
    /// Objects.SQLiteConnectionObject for its keys). The database shows one schema, "main", with
    /// the tables and views of the file; names are quoted with double quotes and the row limit is
    /// written as LIMIT.
    /// </summary>
    public class SQLiteConnectionDataProvider : DbConnectionDataProvider, IConnectionStringBuilderProvider
    {
        private const string MainSchemaName = "main";

        private string _connectionString;

        /// <summary>
        /// ctor; the connection comes from the connection string
        /// </summary>
        public SQLiteConnectionDataProvider() : base()
        { }

        /// <summary>
        /// ctor with a connection supplied
        /// </summary>
        public SQLiteConnectionDataProvider(DbConnection connection) : base(connection)
        { }

        /// <summary>
        /// ctor with a delegate that supplies the connection
        /// </summary>
        public SQLiteConnectionDataProvider(DbConnectionDelegate connectionDelegate) : base(connectionDelegate)
        { }

        /// <summary>
        /// Setting it replaces the held connection by a new one for the string; it is opened on
        /// first use. Without a string set, the held connection's string is returned.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString ?? base.ConnectionString; }
            set
            {
                _connectionString = value;
                SetConnection(new SQLiteConnection(value));
            }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new Objects.SQLiteConnectionStringBuilder();
        }

        public override string GetSelectStatement(IDataProviderTableOrView item, int maxItems)
        {
            string query = "SELECT * FROM " + GetTableOrViewQualifiedName(item.TechnicalName, item.ParentSchema.TechnicalName, null);
            // Zero or a negative value means no LIMIT clause.
            if (maxItems > 0)
            {
                query += string.Format(" LIMIT {0}", maxItems);
            }
            return query;
        }

        /// <summary>
        /// "schema"."table", with embedded quotes doubled; the database part is left out, because
        /// SQLite names a table by schema and table only.
        /// </summary>
        protected override string GetTableOrViewQualifiedName(string tableOrViewName, string schemaName, string databaseName)
        {
            string qualifiedName = string.Empty;
            if (!string.IsNullOrEmpty(schemaName))
            {
                qualifiedName += "\"" + schemaName.Replace("\"", "\"\"") + "\".";
            }
            return qualifiedName + "\"" + (tableOrViewName ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
        {
            DataProviderSchema schema = new DataProviderSchema();
            schema.Database = database;
            schema.Name = MainSchemaName;
            schema.TechnicalName = schema.Name;
            schema.Tables = GetTables(schema, connection);
            schema.Views = GetViews(schema, connection);
            yield return schema;
        }

        protected override IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema schema, DbConnection connection)
        {
            foreach (string name in GetObjectNames(schema, "table"))
            {
                DataProviderTable table = new DataProviderTable()
                {
                    Name = name,
                    TechnicalName = name,
                    FullyQualifiedName = GetTableOrViewQualifiedName(name, schema.TechnicalName, null),
                    ParentSchema = schema
                };
                table.Columns = GetColumns(table, connection);
                yield return table;
            }
        }

        protected override IEnumerable<IDataProviderView> GetViews(IDataProviderSchema schema, DbConnection connection)
        {
            foreach (string name in GetObjectNames(schema, "view"))
            {
                DataProviderView view = new DataProviderView()
                {
                    Name = name,
                    TechnicalName = name,
                    FullyQualifiedName = GetTableOrViewQualifiedName(name, schema.TechnicalName, null),
                    ParentSchema = schema
                };
                view.Columns = GetColumns(view, connection);
                yield return view;
            }
        }

        /// <summary>
        /// Columns as the reader of the table's select describes them: name, ordinal and the type
        /// the declared column type maps to.
        /// </summary>
        protected override IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView columnHolder, DbConnection connection)
        {
            var columns = new List<IDataProviderColumn>();
            using (IDataReader reader = GetReader(GetSelectStatement(columnHolder, 1)))
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    columns.Add(new DataProviderColumn()
                    {
                        Name = reader.GetName(i),
                        TechnicalName = reader.GetName(i),
                        Ordinal = i,
                        DataType = reader.GetFieldType(i),
                        ParentColumnHolder = columnHolder
                    });
                }
            }
            foreach (var column in columns)
            {
                yield return column;
            }
        }

        /// <summary>
        /// Names of the schema's objects of the given type ("table" or "view"), without SQLite's
        /// own tables, in name order. The list is read before it is returned, so the connection is
        /// free for the queries of each object.
        /// </summary>
        private List<string> GetObjectNames(IDataProviderSchema schema, string type)
        {
            var names = new List<string>();
            string query = "SELECT name FROM " + GetTableOrViewQualifiedName("sqlite_master", schema.TechnicalName, null)
                + " WHERE type = @type AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\' ORDER BY name";
            var parameters = new List<CommandParameter>() { new CommandParameter() { ParameterName = "@type", Value = type } };
            using (IDataReader reader = GetReader(query, parameters))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            return names;
        }
    }
}
