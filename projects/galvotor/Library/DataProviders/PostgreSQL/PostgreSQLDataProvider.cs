using galvotor.Library.DataProviders.Base;
using Npgsql;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace galvotor.Library.DataProviders.PostgreSQL
{
    /// <summary>
    /// Provider for a PostgreSQL database over Npgsql (see Objects.PostgreSQLConnectionObject for
    /// the keys of the connection string). It holds one connection, made from the connection string
    /// and opened on first use. The database is the one the connection names; its schemas are those
    /// of the database without PostgreSQL's own (information_schema, pg_*); tables, views and
    /// columns come from INFORMATION_SCHEMA. Names are quoted with double quotes and the row limit is
    /// written as LIMIT.
    /// </summary>
    public class PostgreSQLDataProvider : DbConnectionDataProvider, IConnectionStringBuilderProvider
    {
        private string _connectionString;

        /// <summary>
        /// ctor; the connection comes from the connection string
        /// </summary>
        public PostgreSQLDataProvider() : base()
        { }

        /// <summary>
        /// Setting it replaces the held connection by a new one for the string.
        /// </summary>
        public override string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                SetConnection(new NpgsqlConnection(value));
            }
        }

        public DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return new Objects.PostgreSQLConnectionStringBuilder();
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
        /// "schema"."table", with embedded quotes doubled; the database part is left out, because a
        /// query reaches only the tables of the connected database.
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

        /// <summary>
        /// The schemas the user can see, in name order. The names are read before the first schema
        /// is returned, so the connection is free for the queries of each schema.
        /// </summary>
        protected override IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
        {
            var names = new List<string>();
            using (IDataReader reader = GetReader("SELECT schema_name FROM information_schema.schemata"
                + " WHERE schema_name <> 'information_schema' AND schema_name NOT LIKE 'pg\\_%' ORDER BY schema_name"))
            {
                while (reader.Read())
                {
                    names.Add(reader.GetString(0));
                }
            }
            foreach (string name in names)
            {
                DataProviderSchema schema = new DataProviderSchema();
                schema.Database = database;
                schema.Name = name;
                schema.TechnicalName = name;
                schema.Tables = GetTables(schema, connection);
                schema.Views = GetViews(schema, connection);
                yield return schema;
            }
        }
    }
}
