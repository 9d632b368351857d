using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using galvotor.Library.DataProviders.Extensions;

namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// Shared base for providers that talk to a source through an ADO.NET DbConnection. Derived
    /// classes decide where the connection comes from by overriding GetOpenConnection.
    /// </summary>
    public abstract class ADONetDataProviderBase : BaseDataProvider, IDataProvider 
    {
        protected ADONetDataProviderBase() { }

        /// <summary>
        /// query to find databases
        /// </summary>
		protected static List<string> _DatabasesSchemeQuery = new List<string>() { "SELECT name AS DatabaseName FROM sys.sysdatabases" };

        /// <summary>
        /// query to find tables
        /// </summary>
		protected static List<string> _TablesSchemeQuery = new List<string>()
        {
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='REAL TABLE'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='TABLE'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASETABLE'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='EXTERNAL TABLE'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS TableName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='SYSTEM TABLE'",   
        };

        /// <summary>
        /// query to find views
        /// </summary>
		protected static List<string> _ViewsSchemeQuery = new List<string>
        {
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",
            "SELECT TABLE_CATALOG AS Catalog, TABLE_SCHEMA AS SchemaName, TABLE_NAME AS ViewName FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='VIEW'",   
        };

        /// <summary>
        /// query to find columns
        /// </summary>
		protected static List<string> _ColumnsSchemeQuery = new List<string>()
        {
            "SELECT COLUMN_NAME AS ColumnName, DATA_TYPE AS DataType, ORDINAL_POSITION AS Ordinal FROM INFORMATION_SCHEMA.columns WHERE TABLE_NAME = '{0}' AND TABLE_SCHEMA = '{1}' AND TABLE_CATALOG = '{2}'",
            "SELECT c.name AS ColumnName, t.name AS DataType, column_id AS Ordinal FROM sys.columns c JOIN sys.types t ON c.system_type_id = t.system_type_id WHERE OBJECT_ID = OBJECT_ID('{0}.{1}')",
            "PRAGMA table_info({0})"
        };

        /// <summary>
        /// gets an open connection to the database. The source of this connection is determined by the 
        /// specific class
        /// </summary>
        public abstract DbConnection GetOpenConnection();

        #region Public Methods

        /// <summary>
        /// the connection string used
        /// </summary>
        public virtual string ConnectionString
        {
            // Each read asks GetOpenConnection, so reading the connection string may open the
            // connection as a side effect.
            get { return GetOpenConnection().ConnectionString; }
            // The connection string is owned by whatever supplies the connection, so it cannot be
            // assigned through this provider.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The default is 1800 seconds, which is 30 minutes, and it is applied to every command
        /// made by CreateCommand.
        /// </summary>
        private Int32 commandTimeoutSeconds = 1800;

        /// <summary>
        /// time in seconds to wait for the command to execute
        /// </summary>
        public virtual Int32 CommandTimeout
        {
            get { return commandTimeoutSeconds; }
            set { commandTimeoutSeconds = value; }
        }

        /// <summary>
        /// returns the list of databases
        /// </summary>
        public virtual IEnumerable<IDataProviderDatabase> GetDatabases()
        {
            // This yields exactly one database, the one the open connection currently points at.
            // The schemas of that database are enumerated lazily.
            yield return CreateDataProviderDatabase(GetOpenConnection(), GetOpenConnection().Database);
        }

        /// <summary>
        /// returns the data reader for the given command text
        /// this method returns a IDataReader for the given table
        /// the argument can be the qualified name of the table (fully qualified if the schema
        /// is not the default one) or the alias of the query
        /// </summary>
        public virtual IDataReader GetReader(string commandText)
        {
            // CloseConnection ties the connection's lifetime to the reader, so disposing the
            // reader closes the connection. The next GetOpenConnection call then reopens it.
            return CreateCommand(commandText).ExecuteReader(CommandBehavior.CloseConnection);
        }


        /// <summary>
        /// returns a data reader for the given command
        /// </summary>
        public virtual IDataReader GetReader(string commandText, IList<CommandParameter> parameters)
        {
            return CreateCommand(commandText, parameters).ExecuteReader(CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// returns the select statement necessary to get the data toa given
        /// table or view
        /// </summary>
        public virtual string GetSelectStatement(IDataProviderTableOrView item, Int32 maxItems)
        {
            string top;

            // A value of zero or less means no row limit, so the statement selects every row.
            if (maxItems <= 0)
            {
                top = "*";
            }
            else
            {
                // TOP is SQL Server syntax. For example, a maxItems of 10 gives "SELECT TOP 10 *
                // FROM [db].[schema].[table]".
                top = string.Format("TOP {0} *", maxItems);
            }

            string selectStatement = "SELECT " + top + " FROM ";
            selectStatement += this.GetTableOrViewQualifiedName(item.TechnicalName, item.ParentSchema.TechnicalName, item.ParentSchema.Database.TechnicalName);

            return selectStatement;

        }

        /// <summary>
        /// returns a new command object setting the timeout
        /// </summary>
        protected virtual DbCommand CreateCommand(string commandText)
        {
            // The command is bound to whatever connection GetOpenConnection returns, so it runs on
            // that connection.
            var command = GetOpenConnection().CreateCommand();
            command.CommandTimeout = this.CommandTimeout;
            command.CommandText = commandText;
            return command;
        }

        /// <summary>
        /// returns a new command object setting the timeout
        /// </summary>
        protected virtual DbCommand CreateCommand(string commandText, IList<CommandParameter> parameters)
        {
            var command = CreateCommand(commandText);
            // Only the parameter name and value are copied. Type, direction and size are left to
            // the provider's defaults, and a null list throws here.
            foreach (var parameter in parameters)
            {
                var p = command.CreateParameter();
                p.ParameterName = parameter.ParameterName;
                p.Value = parameter.Value;
                command.Parameters.Add(p);
            }
            return command;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// can detect if a given connection supports a given schema
        /// </summary>
        protected virtual List<string> GetAcceptableSchemes(List<string> schemes, DbConnection connection)
        {
            // This keeps only those names from the first column of the metadata collection list
            // that also appear in the given list.
            return (from r in GetSchemaDataRow(null, connection) select r.ItemArray[0].ToString() into s where schemes.Contains(s) select s).ToList();
        }

        /// <summary>
        /// creates a new database object
        /// </summary>
        protected virtual DataProviderDatabase CreateDataProviderDatabase(DbConnection connection, string database)
        {
            DataProviderDatabase db = new DataProviderDatabase();
            db.Name = database;
            db.TechnicalName = db.Name;
            // GetSchemas is an iterator, so no schema queries run until the caller enumerates
            // Schemas.
            db.Schemas = GetSchemas(db, connection);
            db.DataProvider = this;
            return db;
        }

        /// <summary>
        /// returns the list of schema for this provider
        /// </summary>
        protected virtual IEnumerable<IDataProviderSchema> GetSchemas(DataProviderDatabase database, DbConnection connection)
        {
            // Each distinct TABLE_SCHEMA found in INFORMATION_SCHEMA.TABLES is treated as a schema,
            // so the names match those that GetTables and GetViews filter on.
            DataTable schemaTable = this.CreateCommand("SELECT DISTINCT TABLE_SCHEMA AS SchemaName FROM INFORMATION_SCHEMA.TABLES").ExecuteReader().ToDataTable();
            foreach (System.Data.DataRow r in schemaTable.Rows)
            {
                DataProviderSchema schema = new DataProviderSchema();
                schema.Database = database;
                schema.Name = r["SchemaName"].ToString();
                schema.TechnicalName = schema.Name;
                schema.Tables = GetTables(schema, connection);
                schema.Views = GetViews(schema, connection);
                yield return schema;
            }
        }

        /// <summary>
        /// returns the schema information for the database used
        /// </summary>
        protected virtual IEnumerable<DataRow> GetSchemaDataRow(String collectionName, DbConnection connection)
        {
            // A null collection name asks the connection for its list of metadata collections.
            foreach (DataRow row in connection.GetSchema(collectionName).Rows)
            {
                yield return row;
            }
        }

        /// <summary>
        /// gets the tables from the given schema. If it can not find tables in the INFORMATION_SCHEMA
        /// then the data provider returns the table using the GetSchema method, that might be a 
        /// provider specific method
        /// </summary>
        protected virtual IEnumerable<IDataProviderTable> GetTables(IDataProviderSchema schema, DbConnection connection)
        {
            DataTable dt = null;

            // Each variant of the query is tried in order, and the first one that runs without
            // throwing wins, even if it returns no rows. The order of the list therefore decides
            // which table type is used.
            foreach (string findTableQuery in _TablesSchemeQuery)
            {
                try
                {
                    // The reader is opened without CloseConnection, so the shared connection stays
                    // open for the queries that follow.
                    dt = this.CreateCommand(findTableQuery).ExecuteReader().ToDataTable();
                    break;
                }
                catch
                {
                }
            }

            if (dt == null)
            {
                // The fallback table must still have SchemaName, TableName and Catalog columns,
                // because the projection below reads them by name.
                dt = connection.GetSchema("Tables");
            }

            // Tables are matched on an exact, case-sensitive comparison of the schema name.
            var result = from row in dt.Rows.Cast<DataRow>()
                         where row["SchemaName"].ToString() == schema.TechnicalName
                         select new DataProviderTable()
                         {
                             Name = row["TableName"].ToString(),
                             TechnicalName = row["TableName"].ToString(),
                             FullyQualifiedName = this.GetTableOrViewQualifiedName(row["TableName"].ToString(), row["SchemaName"].ToString(), row["Catalog"].ToString()),
                             ParentSchema = schema
                         };

            foreach (var r in result)
            {
                // Columns are assigned as a lazy sequence. They are only queried when the caller
                // enumerates them, and they are queried again on each enumeration.
                r.Columns = this.GetColumns(r, connection);
                yield return r;
            }
        }

        /// <summary>
        /// returns the qualified name for the given table or view
        /// </summary>
        protected virtual string GetTableOrViewQualifiedName(String tableOrViewName, string schemaName, string databaseName)
        {
            string qualifiedName = string.Empty;

            // A null or empty database name or schema name is left out. For example, ("T", "dbo",
            // null) gives "[dbo].[T]".
            if (!string.IsNullOrEmpty(databaseName))
            {
                // A closing bracket is doubled so it stays inside the identifier. For example,
                // "a]b" becomes "[a]]b]".
                qualifiedName += "[" + databaseName.Replace("]", "]]") + "].";
            }

            if (!string.IsNullOrEmpty(schemaName))
            {
                qualifiedName += "[" + schemaName.Replace("]", "]]") + "].";
            }

            qualifiedName += "[" + (tableOrViewName ?? string.Empty).Replace("]", "]]") + "]";

            return qualifiedName;
        }

        /// <summary>
        /// gets the views from the given schema. If it can not find views in the INFORMATION_SCHEMA
        /// then the data provider returns the views using the GetSchema method, that might be a 
        /// provider specific method
        /// </summary>
        protected virtual IEnumerable<IDataProviderView> GetViews(IDataProviderSchema schema, DbConnection connection)
        {
            DataTable dt = null;

            // This follows the same first-success rule as GetTables. Every entry in the list is
            // the same VIEW query.
            foreach (string findViewsQuery in _ViewsSchemeQuery)
            {
                try
                {
                    dt = this.CreateCommand(findViewsQuery).ExecuteReader().ToDataTable();
                    break;
                }
                catch
                { }
            }

            if (dt == null)
            {
                // The fallback table must provide SchemaName, ViewName and Catalog columns.
                dt = connection.GetSchema("Views");
            }

            var result = from row in dt.Rows.Cast<DataRow>()
                         where row["SchemaName"].ToString() == schema.TechnicalName
                         select new DataProviderView()
                         {
                             Name = row["ViewName"].ToString(),
                             TechnicalName = row["ViewName"].ToString(),
                             FullyQualifiedName = this.GetTableOrViewQualifiedName(row["ViewName"].ToString(), row["SchemaName"].ToString(), row["Catalog"].ToString()),
                             ParentSchema = schema
                         };

            foreach (var r in result)
            {
                r.Columns = this.GetColumns(r, connection);
                yield return r;
            }
        }

        /// <summary>
        /// returns the columns for a given holder
        /// </summary>
        protected virtual IEnumerable<IDataProviderColumn> GetColumns(IDataProviderTableOrView columnHolder, DbConnection connection)
        {
            DataTable dt = null;

            foreach (string findColumnsQuery in _ColumnsSchemeQuery)
            {
                try
                {
                    // Single quotes are doubled because the names are inserted into SQL string
                    // literals. The arguments are {0}=table, {1}=schema and {2}=catalog, and a
                    // template that uses fewer of them simply ignores the rest.
                    string columnQuery = string.Format(findColumnsQuery,
                        (columnHolder.TechnicalName ?? string.Empty).Replace("'", "''"),
                        (columnHolder.ParentSchema.TechnicalName ?? string.Empty).Replace("'", "''"),
                        (columnHolder.ParentSchema.Database.TechnicalName ?? string.Empty).Replace("'", "''"));
                    // This uses GetReader, so in this class the reader closes the connection when
                    // it is closed or disposed.
                    dt = GetReader(columnQuery).ToDataTable();
                    break;
                }
                catch
                { }
            }

            if (dt == null)
            {
                // The fallback returns the "Columns" collection for the whole connection, not
                // filtered to this holder. It must have ColumnName and Ordinal columns.
                dt = GetOpenConnection().GetSchema("Columns");
            }

            foreach (DataRow r in dt.Rows)
            {
                var column = new DataProviderColumn()
                {
                    Name = r["ColumnName"].ToString(),
                    ParentColumnHolder = columnHolder,
                    Ordinal = (int)r["Ordinal"],
                    TechnicalName = r["ColumnName"].ToString(),
                 
                };
                yield return column;
            }

        }

        #endregion

        /// <summary>
        /// returns a data reader from the item passed as parameter
        /// </summary>
        public IDataReader GetReader(IDataProviderTableOrView tableOrView)
        {
            // This builds a statement with a limit of 1 row, so the reader yields at most one row.
            string selectText = this.GetSelectStatement(tableOrView, 1);
            return this.GetReader(selectText);
        }

        /// <summary>
        /// Tries to close the connection. If it succeeds, the connection is correct
        /// </summary>
        public virtual IDataProviderTestConnectionResponse TestConnection()
        {
            try
            {
                // GetOpenConnection opens the connection when it is closed. Any failure to open it
                // is returned as a failed response instead of being thrown.
                this.GetOpenConnection().Close();
                return new DataProviderTestConnectionResponse(true, string.Empty, null);
            }
            catch (Exception ex)
            {
                return new DataProviderTestConnectionResponse(false, ex.Message, ex);
            }
        }
    }
}
