/*
 * Builds and runs SQLite DDL and DML for ORM-described types and for tables copied from an
 * arbitrary data reader. CreateTable is the main entry: it creates a type's table and its
 * "_History" companion when missing, can add missing columns to an existing table, and then
 * compiles insert, insert-or-replace and update commands into per-table caches keyed by table
 * name. GetCommand hands out clones of those cached commands bound to a caller's connection.
 * RecreateTableFromReader drops a table, rebuilds its schema from a reader's columns and copies
 * the reader's rows inside one transaction. Column types come from one static TypeMap, with enums
 * mapped to int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using galvotor.Library.Orm.TypeInfo;
using System.Text;
using System.Linq;

namespace galvotor.Storage.Sqlite
{
    public class StoreWriter : IDisposable
    {
        /// <summary>
        /// Placeholders: {0} is the table name, {1} the comma-separated column declarations and, in
        /// the key variant, {2} the quoted key column list.
        /// </summary>
        protected const string CreateTableTemplate = "create table \"{0}\" ({1})";
        protected const string CreateTableWithPkTemplate = "create table \"{0}\" ({1}, PRIMARY KEY({2}))";
        /// <summary>
        /// {0} table, {1} quoted column list, {2} matching parameter list; the replace variant
        /// overwrites a row that collides on a key or unique constraint.
        /// </summary>
        protected const string InsertTemplate = "INSERT INTO \"{0}\" ({1}) VALUES ({2})";
        protected const string InsertOrReplaceTemplate = "INSERT OR REPLACE INTO \"{0}\" ({1}) VALUES ({2})";
        /// <summary>
        /// Ends the name of a table's history companion, e.g. Customer_History for Customer.
        /// </summary>
        public const string HistoryTablePostFix = "_History";
        /// <summary>
        /// Command caches keyed by the table name from SchemaHelper.GetTableName; CreateTable fills
        /// or replaces the entries and GetCommand only ever hands out clones of them.
        /// </summary>
        protected Dictionary<string, SQLiteCommand> _insertCommands;
        protected Dictionary<string, SQLiteCommand> _updateCommands;
        protected Dictionary<string, SQLiteCommand> _insertOrReplaceCommands;
        private bool disposedValue = false; // To detect redundant calls

        private OrmTypeInfoContainer _ormTypeInfoContainer;
        public StoreWriter(OrmTypeInfoContainer ormTypeInfoContainer)
        {
            _ormTypeInfoContainer = ormTypeInfoContainer;
            _insertCommands = new Dictionary<string, SQLiteCommand>();
            _updateCommands = new Dictionary<string, SQLiteCommand>();
            _insertOrReplaceCommands = new Dictionary<string, SQLiteCommand>();
        }

        /// <summary>
        /// Static, so every instance resolves column types through the same map.
        /// </summary>
        protected static TypeMap _typeMap = new TypeMap();

        public void ExecuteNonQuery(SQLiteConnection connection, string sql)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same as ExecuteNonQuery but returns the affected-row count reported by SQLite.
        /// </summary>
        public int ExecuteNonQueryWithResult(SQLiteConnection connection, string sql)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteNonQuery();
            }
        }

        #region Table Management

        /// <summary>
        /// The reader must still be positioned before its first row: the schema comes from the
        /// reader's column metadata, and only CopyTableData then consumes the rows. Any existing
        /// table of that name is dropped first, along with its data.
        /// </summary>
        internal void RecreateTableFromReader(SQLiteConnection connection, IDataReader reader, string tableName)
        {
            DropTableIfExists(connection, tableName);

            CopyTableDefinition(connection, tableName, reader);

            CopyTableData(connection, tableName, reader);
        }

        internal void DropTableIfExists(SQLiteConnection connection, string tableName)
        {
            if (TableExists(connection, tableName))
            {
                string sql = String.Format("drop table \"{0}\"", tableName);
                ExecuteNonQuery(connection, sql);
            }
        }

        /// <summary>
        /// Counts sqlite_master rows of type 'table' with that exact name, passing the name as a
        /// parameter; SQLite returns the count as a 64-bit integer, hence the cast to long.
        /// </summary>
        public bool TableExists(SQLiteConnection connection, string tableName)
        {
            string sql = "select count(1) from sqlite_master where type = 'table' and name = @tableName";
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.Add("@tableName", DbType.String);
                command.Parameters[0].Value = tableName;
                return (long)command.ExecuteScalar() != 0;
            }
        }

        /// <summary>
        /// Every row is inserted through one reused command inside a single transaction; if an
        /// insert throws, the transaction is disposed without Commit and the rows are rolled back,
        /// while the freshly created empty table stays.
        /// </summary>
        private void CopyTableData(SQLiteConnection connection, string tableName, IDataReader reader)
        {
            try
            {
                using (var command = CreateCopyDataCommand(connection, tableName, reader))
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        while (reader.Read())
                        {
                            CopyValuesToCommandParameters(reader, command);
                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Values are copied by position, so parameter i receives reader column i; this depends on
        /// the command being built order-based from the same reader's columns.
        /// </summary>
        protected void CopyValuesToCommandParameters(IDataReader reader, SQLiteCommand command)
        {
            for (int i = 0; i < command.Parameters.Count; i++)
            {
                command.Parameters[i].Value = reader.GetValue(i);
            }
        }

        private SQLiteCommand CreateCopyDataCommand(SQLiteConnection connection, string tableName, IDataReader reader)
        {
            var columns = SchemaHelper.GetColumns(reader);
            return CreateInsertCommand(connection, tableName, columns, InsertTemplate, true);
        }

        private SQLiteCommand CreateInsertCommand(SQLiteConnection connection, string tableName, IList<SchemaHelper.ColumnDefinition> columns, string insertTemplate, bool isOrderBased = false)
        {
            var command = connection.CreateCommand();

            var columnList = new StringBuilder();
            var parameterList = new StringBuilder();
            for (int i = 0; i < columns.Count; i++)
            {
                var c = columns[i];

                if (columnList.Length != 0)
                {
                    columnList.Append(", ");
                    parameterList.Append(", ");
                }

                string paramName;
                if (isOrderBased)
                {
                    paramName = String.Format("@param_{0}", i);
                }
                else
                {
                    paramName = SchemaHelper.ParameterPrefix + c.ColumnName;
                }
                columnList.Append(SanitizeSqlName(c.ColumnName));
                parameterList.Append(paramName);
                command.Parameters.Add(paramName, GetSqliteType(c.ColumnType).DbType);
            }

            command.CommandText = String.Format(insertTemplate, tableName, columnList.ToString(), parameterList.ToString());

            return command;
        }


        /// <summary>
        /// Only wraps the name in double quotes so SQLite reads it as an identifier; the name is
        /// otherwise unchanged.
        /// </summary>
        string SanitizeSqlName(string s)
        {
            var quote = "\"";

            return quote + s + quote;
        }

        private SQLiteCommand CreateUpdateCommand(SQLiteConnection connection, string tableName, IList<SchemaHelper.ColumnDefinition> columns, IList<SchemaHelper.ColumnDefinition> primaryKeyColumns)
        {
            var command = connection.CreateCommand();

            var nonPKColumnClause = new StringBuilder();
            var pkColumnClause = new StringBuilder();
            for (int i = 0; i < columns.Count; i++)
            {
                SchemaHelper.ColumnDefinition c = columns[i];
                string columnEqualsParam = string.Format("\"{0}\" = @param_{0}", c.ColumnName);
                string kvp = String.Format("\"{0}\" = (@param_{0})", c.ColumnName, columnEqualsParam);
                if (primaryKeyColumns.Any(x => x.ColumnName == c.ColumnName))
                {
                    if (pkColumnClause.Length != 0)
                    {
                        pkColumnClause.Append(" AND ");
                    }
                    pkColumnClause.Append(kvp);
                }
                else
                {
                    if (nonPKColumnClause.Length != 0)
                        nonPKColumnClause.Append(", ");
                    nonPKColumnClause.Append(kvp);
                }

                command.Parameters.Add(String.Format("@param_{0}", c.ColumnName), GetSqliteType(c.ColumnType).DbType);
            }

            command.CommandText = String.Format("update \"{0}\" set {1} where {2};", tableName, nonPKColumnClause.ToString(), pkColumnClause.ToString());

            return command;
        }

        private void CopyTableDefinition(SQLiteConnection connection, string tableName, IDataReader reader)
        {
            string sql = GetCreateTableDefinitionSql(tableName, reader);
            ExecuteNonQuery(connection, sql);
        }

        private string GetCreateTableDefinitionSql(string tableName, IDataReader reader)
        {
            return string.Format("create table \"{0}\" ({1})", tableName, GetCreateSqlColumnDeclarationBlock(reader));
        }

        /// <summary>
        /// Passes an empty key list, so a copied table gets no NOT NULL and no primary key from
        /// here.
        /// </summary>
        private string GetCreateSqlColumnDeclarationBlock(IDataReader reader)
        {
            var cols = SchemaHelper.GetColumns(reader);
            return GetCreateSqlColumnDeclarationBlock(cols, new List<SchemaHelper.ColumnDefinition>());
        }



        /// <summary>
        /// Enums are stored as int, so an enum property maps to the int entry of the type map (a
        /// nullable enum to int?).
        /// </summary>
        private TypeMap.SqliteTypeDefinition GetSqliteType(Type type)
        {
            if (type.IsEnum)
            {
                type = typeof(int);
            }
            else if (Nullable.GetUnderlyingType(type)?.IsEnum == true)
            {
                type = typeof(int?);
            }

            return _typeMap[type];
        }

        /// <summary>
        /// Each returns a connection-bound clone of the cached command for the table, or null when
        /// CreateTable has not compiled one for it.
        /// </summary>
        private SQLiteCommand GetInsertCommand(SQLiteConnection connection, string tableName)
        {
            return GetCommand(connection, tableName, _insertCommands);
        }

        private SQLiteCommand GetUpdateCommand(SQLiteConnection connection, string tableName)
        {
            return GetCommand(connection, tableName, _updateCommands);
        }

        private SQLiteCommand GetInsertOrReplaceCommand(SQLiteConnection connection, string tableName)
        {
            return GetCommand(connection, tableName, _insertOrReplaceCommands);
        }

        /// <summary>
        /// The clone is rebound to the given connection, so the cached command keeps its own
        /// connection and the caller owns the returned command.
        /// </summary>
        private SQLiteCommand GetCommand(SQLiteConnection connection, string tableName, Dictionary<string, SQLiteCommand> repo)
        {
            SQLiteCommand cachedCommand = null;
            if (repo.TryGetValue(tableName, out cachedCommand))
            {
                cachedCommand = cachedCommand.Clone() as SQLiteCommand;
                cachedCommand.Connection = connection;
            }

            return cachedCommand;
        }

        /// <summary>
        /// qualifier is one of the insert templates, which decides between a plain insert and
        /// INSERT OR REPLACE; parameters are named after the columns.
        /// </summary>
        private SQLiteCommand CreateInsertCommand(SQLiteConnection connection, string qualifier, OrmTypeInfo ormTypeInfo)
        {
            IList<SchemaHelper.ColumnDefinition> columns = SchemaHelper.GetColumns(ormTypeInfo);

            return CreateInsertCommand(connection, SchemaHelper.GetTableName(ormTypeInfo), columns, qualifier, isOrderBased: false);
        }

        private SQLiteCommand CreateUpdateCommand(SQLiteConnection connection, OrmTypeInfo ormTypeInfo)
        {
            IList<SchemaHelper.ColumnDefinition> primaryKeyColumns = SchemaHelper.GetPrimaryKeyColumns(ormTypeInfo);

            IList<SchemaHelper.ColumnDefinition> columns = SchemaHelper.GetColumns(ormTypeInfo);

            return CreateUpdateCommand(connection, SchemaHelper.GetTableName(ormTypeInfo), columns, primaryKeyColumns);
        }


        /// <summary>
        /// A non-persistent type's table is dropped first, so the check below recreates it empty on
        /// every call. The history table is checked on every call. Column additions run only when
        /// updateTableAddOnly is set and the main table already existed; a newly created table
        /// already has every column. The three command caches are rebuilt last, so they match the
        /// columns as they stand after any ALTER.
        /// </summary>
        public void CreateTable(SQLiteConnection connection, OrmTypeInfo ormTypeInfo, bool updateTableAddOnly = false)
        {
            if (!ormTypeInfo.IsPersistent)
            {
                DropTableIfExists(connection, SchemaHelper.GetTableName(ormTypeInfo));
            }

            var createOperationCompleted = false;
            // Check to see if the table exists
            if (!TableExists(connection, SchemaHelper.GetTableName(ormTypeInfo)))
            {
                createOperationCompleted = true;
                string sql = GetCreateTableSql(ormTypeInfo);
                ExecuteNonQuery(connection, sql);
            }

            // The history companion (same columns, no key) is what Database.GetTables lists the
            // table by; a table created before it existed gets it here too.
            var historyTableName = SchemaHelper.GetTableName(ormTypeInfo) + HistoryTablePostFix;
            if (!TableExists(connection, historyTableName))
                ExecuteNonQuery(connection, String.Format(CreateTableTemplate, historyTableName, GetCreateSqlColumnDeclarationBlock(null, ormTypeInfo)));

            if (!createOperationCompleted && updateTableAddOnly)
            {
                var updateSql = GetAlterTableSql(ormTypeInfo, connection);
                // GetAlterTableSql returns null when no column is missing, in which case nothing
                // runs.
                if (updateSql != String.Empty && updateSql != null)
                    ExecuteNonQuery(connection, updateSql);
            }

            CompileInsertCommands(connection, ormTypeInfo);
            CompileInsertOrReplaceCommands(connection, ormTypeInfo);
            CompileUpdateCommands(connection, ormTypeInfo);
        }



        /// <summary>
        /// A later CreateTable for the same table replaces the cached command rather than throwing
        /// on a duplicate key; the two methods below do the same.
        /// </summary>
        private void CompileInsertCommands(SQLiteConnection connection, OrmTypeInfo ti)
        {
            var cachedTableName = SchemaHelper.GetTableName(ti);


            var compiledCommand = CreateInsertCommand(connection, InsertTemplate, ti);

            if (_insertCommands.ContainsKey(cachedTableName))
            {
                _insertCommands[cachedTableName] = compiledCommand;
            }
            else
            {
                _insertCommands.Add(key: cachedTableName, value: compiledCommand);
            }
        }


        private void CompileInsertOrReplaceCommands(SQLiteConnection connection, OrmTypeInfo ti)
        {
            var cachedTableName = SchemaHelper.GetTableName(ti);

            var compiledCommand = CreateInsertCommand(connection, InsertOrReplaceTemplate, ti);

            if (_insertOrReplaceCommands.ContainsKey(cachedTableName))
            {
                _insertOrReplaceCommands[cachedTableName] = compiledCommand;
            }
            else
            {
                _insertOrReplaceCommands.Add(key: cachedTableName, value: compiledCommand);
            }
        }

        private void CompileUpdateCommands(SQLiteConnection connection, OrmTypeInfo ti)
        {
            var cachedTableName = SchemaHelper.GetTableName(ti);

            var compiledCommand = CreateUpdateCommand(connection, ti);

            if (_updateCommands.ContainsKey(cachedTableName))
            {
                _updateCommands[cachedTableName] = compiledCommand;
            }
            else
            {
                _updateCommands.Add(key: cachedTableName, value: compiledCommand);
            }
        }

        /// <summary>
        /// With key columns the table gets NOT NULL on those columns plus a PRIMARY KEY(...)
        /// clause, e.g. key Id gives ..."Id" &lt;type&gt; NOT NULL, "Name" &lt;type&gt;, PRIMARY
        /// KEY("Id"); with no key columns, the plain template is used.
        /// </summary>
        private string GetCreateTableSql(OrmTypeInfo t)
        {
            IList<SchemaHelper.ColumnDefinition> primaryKeyColumns = SchemaHelper.GetPrimaryKeyColumns(t);

            if (primaryKeyColumns.Count > 0)
            {
                return String.Format(CreateTableWithPkTemplate, SchemaHelper.GetTableName(t), GetCreateSqlColumnDeclarationBlock(primaryKeyColumns, t), GetCreateSqlPrimaryKeyBlock(primaryKeyColumns));
            }
            else
            {
                return String.Format(CreateTableTemplate, SchemaHelper.GetTableName(t), GetCreateSqlColumnDeclarationBlock(null, t));
            }
        }

        private string GetAlterTableSql(OrmTypeInfo ti, SQLiteConnection connection)
        {
            var allColumns = SchemaHelper.GetColumns(ti);
            using (var command = connection.CreateCommand())
            {
                command.CommandText = string.Format("PRAGMA table_info(\"{0}\")", SchemaHelper.GetTableName(ti));
                using (var rdr = command.ExecuteReader())
                {
                    // Look for the table_info column.
                    while (rdr.Read())
                    {
                        var column = allColumns?.FirstOrDefault(x => x.ColumnName == rdr.GetString(1));
                        if (column != null)
                            allColumns.Remove(column);
                    }
                }
            }

            if (allColumns.Count > 0)
            {
                var updateSql = string.Empty;
                foreach (var column in allColumns)
                {
                    updateSql += string.Format("ALTER TABLE '{0}' ADD COLUMN {1};", SchemaHelper.GetTableName(ti), GetSingleColumnDeclaration(column));
                }
                return updateSql;
            }
            return null;
        }

        private string GetCreateSqlColumnDeclarationBlock(IList<SchemaHelper.ColumnDefinition> primaryKeyColumns, OrmTypeInfo ti)
        {
            IList<SchemaHelper.ColumnDefinition> columns = SchemaHelper.GetColumns(ti);

            return GetCreateSqlColumnDeclarationBlock(columns, primaryKeyColumns);
        }

        private string GetSingleColumnDeclaration(SchemaHelper.ColumnDefinition columnDefinition)
        {
            // The two leading spaces are only whitespace inside the ALTER statement.
            StringBuilder sb = new StringBuilder("  ");
            AppendColumnDefinition(ref sb, columnDefinition);
            return sb.ToString();
        }

        /// <summary>
        /// Declarations are joined with ", "; a column found in primaryKeyColumns by name also gets
        /// NOT NULL. A null key list, as used for history tables, adds no constraints.
        /// </summary>
        private string GetCreateSqlColumnDeclarationBlock(IList<SchemaHelper.ColumnDefinition> columns, IList<SchemaHelper.ColumnDefinition> primaryKeyColumns)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < columns.Count; i++)
            {
                SchemaHelper.ColumnDefinition c = columns[i];

                if (sb.Length != 0) sb.Append(", ");

                AppendColumnDefinition(ref sb, c);

                // Key columns are NOT NULL; the key itself is the PRIMARY KEY(...) clause of the
                // table.
                if (primaryKeyColumns != null && primaryKeyColumns.Any(x => x.ColumnName == c.ColumnName))
                {
                    sb.Append(" NOT NULL");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the quoted name, the type map's SQL type expression and, when set, DEFAULT
        /// followed by the default value's text exactly as it is, so that text must already be
        /// valid SQL.
        /// </summary>
        private void AppendColumnDefinition(ref StringBuilder sb, SchemaHelper.ColumnDefinition c)
        {
            sb.AppendFormat("\"{0}\"", c.ColumnName);
            sb.Append(' ');
            sb.Append(GetSqliteType(c.ColumnType).SqlTypeExpression);
            if (c.DefaultValue != null)
            {
                sb.Append(" DEFAULT ");
                sb.Append(c.DefaultValue);
            }
        }

        /// <summary>
        /// Produces the comma-separated quoted key names for the PRIMARY KEY clause, e.g. Id and
        /// Version give "Id", "Version".
        /// </summary>
        private string GetCreateSqlPrimaryKeyBlock(IList<SchemaHelper.ColumnDefinition> primaryKeyColumns)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < primaryKeyColumns.Count; i++)
            {
                SchemaHelper.ColumnDefinition c = primaryKeyColumns[i];

                if (sb.Length != 0) sb.Append(", ");

                sb.AppendFormat("\"{0}\"", c.ColumnName);
            }

            return sb.ToString();
        }

        #endregion





        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// disposedValue makes repeated calls no-ops. On an explicit dispose the commands cached
        /// for plain inserts are disposed and that map is cleared.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var pair in _insertCommands)
                        pair.Value.Dispose();
                    _insertCommands.Clear();
                }

                disposedValue = true;
            }
        }
        #endregion
    }
}
