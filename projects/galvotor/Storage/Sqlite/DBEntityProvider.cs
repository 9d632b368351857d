using galvotor.Library.Generics;
using galvotor.Library.Logging;
using galvotor.Library.Orm.TypeInfo;
#if ENTITYFRAMEWORK
using galvotor.Storage.Ef;
#endif
using galvotor.Storage.Sqlite.Support;
using IQToolkit;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using System;
using System.Collections.Generic;
using System.Data;
#if ENTITYFRAMEWORK
using System.Data.Entity;
#endif
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using DbType = System.Data.DbType;
using QueryPolicy = IQToolkit.Data.Common.QueryPolicy;

namespace galvotor.Storage.Sqlite
{
    public class DBEntityProvider : IQToolkit.Data.DbEntityProvider
    {
        protected const string CreateTableTemplate = "create table \"{0}\" ({1})";
        protected const string CreateTableWithPkTemplate = "create table \"{0}\" ({1}, PRIMARY KEY({2}))";
        protected const string InsertTemplate = "INSERT INTO {0} ({1}) VALUES ({2})";
        protected const string InsertOrReplaceTemplate = "INSERT OR REPLACE INTO {0} ({1}) VALUES ({2})";

        protected Dictionary<string, SQLiteCommand> _insertCommands;
        protected Dictionary<string, SQLiteCommand> _updateCommands;
        protected Dictionary<string, SQLiteCommand> _deleteCommands;
        protected Dictionary<string, SQLiteCommand> _insertOrReplaceCommands;

        OrmTypeInfoContainer _ormTypeProvider;
        public OrmTypeInfoContainer OrmTypeInfoContainer
        {
            get { return _ormTypeProvider; }
            set
            {
                _ormTypeProvider = value;
            }
        }

#if ENTITYFRAMEWORK
        private galvotor.Storage.Ef.DataBase _database;
        public galvotor.Storage.Ef.DataBase EntityDatabase
        {
            get { return _database; }
            set { _database = value; }
        }
#endif
        bool _serializeEntityInError = true;
        public bool SerializeEntityInError
        {
            get { return _serializeEntityInError; }
            set { _serializeEntityInError = value; }
        }

        /// <summary>
        /// All four command caches start empty and fill per table on first use or when a table is
        /// created.
        /// </summary>
        public DBEntityProvider(System.Data.Common.DbConnection connection, QueryLanguage language, QueryMapping mapping, QueryPolicy policy,
#if ENTITYFRAMEWORK
            galvotor.Storage.Ef.DataBase database,
#endif
            bool serializeEntityInError)
            : base(connection, language, mapping, policy)
        {
            _serializeEntityInError = serializeEntityInError;
            _insertCommands = new Dictionary<string, SQLiteCommand>();
            _updateCommands = new Dictionary<string, SQLiteCommand>();
            _deleteCommands = new Dictionary<string, SQLiteCommand>();
            _insertOrReplaceCommands = new Dictionary<string, System.Data.SQLite.SQLiteCommand>();
#if ENTITYFRAMEWORK
            EntityDatabase = database;
#endif
        }

        protected static TypeMap _TypeMap = new TypeMap();

        public override IEntityTable<T> GetTable<T>()
        {
            return base.GetTable<T>();
        }

        /// <summary>
        /// With no EntityDatabase, queries go through the IQToolkit table with each filter applied
        /// in turn; so do all queries without the Entity Framework branch (ENTITYFRAMEWORK).
        /// </summary>
        public override IQueryable<T> GetEntities<T>(List<string> filters = null)
        {
#if ENTITYFRAMEWORK
            if (EntityDatabase == null)
#endif
            {
                IQueryable<T> resT = base.GetTable<T>();
                if (filters != null)
                {
                    foreach (string filter in filters)
                        resT = resT.AddFilter(filter);
                }

                return resT;
            }
#if ENTITYFRAMEWORK

            // in case when Type is T and it is also Database type, it can directly call GetEntities
            OrmTypeInfo ormTypeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T));
            if ((ormTypeInfo != null) && (ormTypeInfo.DatabaseType != null))
            {
                // With a Entity Framework set for the type, the query runs against that set. When
                // the database type differs from T, rows are projected into T through
                // GetConvertedDbSet.
                object dbSet = EntityDatabase.GetTypeBasedSetPropertyName(ormTypeInfo);
                if (dbSet == null)
                {
                    IQueryable<T> resT = base.GetTable<T>();
                    if (filters != null)
                    {
                        foreach (string filter in filters)
                            resT = resT.AddFilter(filter);
                    }
                    return resT;
                }
                else
                {
                    // Reflection is used because the DbSet element type is only known at run time.
                    // The two-type-argument overload is picked by its number of generic arguments.
                    MethodInfo getTypeBasedSetMethod = typeof(Library.Generics.ReflectionHelper).GetMethods()
                        .Where(t => t.Name == "GetMethodInfoByParameterTypes" && t.GetGenericArguments().Count() == 2)
                        .FirstOrDefault(t => t.Name == "GetMethodInfoByParameterTypes");
                    Type dbSetType = typeof(DbSet<>).MakeGenericType(ormTypeInfo.DatabaseType);
                    object dbSetOfT = getTypeBasedSetMethod.MakeGenericMethod(typeof(DataBase), dbSetType).Invoke(null, new object[] { EntityDatabase, dbSet });
                    MethodInfo getSourceDbContextMethod = typeof(DBEntityProvider).GetMethods().Where(t => t.Name == "AddFiltersToDbSet").FirstOrDefault(t => t.Name == "AddFiltersToDbSet");
                    if (ormTypeInfo.DatabaseType == typeof(T))
                    {
                        IQueryable<T> resT = (IQueryable<T>)getSourceDbContextMethod.MakeGenericMethod(typeof(T)).Invoke(this, new object[] { filters, dbSetOfT });
                        if (filters != null)
                        {
                            foreach (string filter in filters)
                                resT = resT.AddFilter(filter);
                        }

                        return resT;
                    }
                    else
                    {
                        object iqTSource = getSourceDbContextMethod.MakeGenericMethod(ormTypeInfo.DatabaseType).Invoke(this, new object[] { filters, dbSetOfT });
                        QueryableProjectionMap.MakeGenericMethod(ormTypeInfo.DatabaseType, ormTypeInfo.ActualType);
                        MethodInfo convertToTDestMethod = this.GetType().GetMethods().Where(t => t.Name == "GetConvertedDbSet").FirstOrDefault(t => t.Name == "GetConvertedDbSet");
                        IQueryable<T> res = (IQueryable<T>)convertToTDestMethod.MakeGenericMethod(ormTypeInfo.DatabaseType, ormTypeInfo.ActualType).Invoke(this, new object[] { iqTSource });

                        return res;
                    }
                }
            }

            return base.GetTable<T>();
#endif
        }
#if ENTITYFRAMEWORK

        public IQueryable<T> AddFiltersToDbSet<T>(List<string> filters, DbSet<T> source) where T : class
        {
            IQueryable<T> result = source;
            if (filters != null)
            {
                foreach (string filter in filters)
                    result = result.AddFilter(filter);
            }

            return result;
        }

        /// <summary>
        /// Projects database rows into TDest using this provider's type container, policy and
        /// mapping. The casts require OrmTypeEntityPolicy and OrmTypeInfoMapping.
        /// </summary>
        public IQueryable<TDest> GetConvertedDbSet<TSource, TDest>(IQueryable<TSource> source) where TSource : class where TDest : new()
        {
            return source.IQueryableProjectionMapFromDbSet<TSource, TDest>(OrmTypeInfoContainer, (OrmTypeEntityPolicy)Policy, (OrmTypeInfoMapping)Mapping);
        }

        private static MethodInfo _queryableProjectionMap;
        public static MethodInfo QueryableProjectionMap
        {
            get
            {
                // Resolved on first use and then reused. It takes the first public static method
                // with this name.
                if (_queryableProjectionMap == null)
                    _queryableProjectionMap = typeof(galvotor.Storage.Sqlite.Support.IEnumerableConversions).GetMethods(BindingFlags.Static | BindingFlags.Public).Where(t => t.Name == "IQueryableProjectionMapFromDbSet").First();
                return _queryableProjectionMap;
            }
        }
#endif

        /*******************************************************************************************************/
        // ********   Database access and manipulation
        /*******************************************************************************************************/
        #region database access and manipulation

        #region private methods

        // insert command
        private SQLiteCommand prepareInsertCommand(string tableName)
        {
            SQLiteCommand insertCmd = prepareInsertCommand(tableName, _insertCommands);
            if (insertCmd == null)
                insertCmd = prepareInsertCommand(InsertTemplate, OrmTypeInfoContainer.OrmTypeInfos
                                                         .Where(t => t.TableName == tableName)
                                                         .FirstOrDefault());

            return insertCmd;
        }
        private Dictionary<ColumnDefinitionPerTypeAndContainer, CachedCommandEntry> _insertCommandPerContainer = new Dictionary<ColumnDefinitionPerTypeAndContainer, CachedCommandEntry>();
        /// <summary>
        /// Caches one insert per column-set container, so the same type can be inserted with
        /// different column subsets. A container with no OrmFields falls back to the full-table
        /// insert.
        /// </summary>
        private SQLiteCommand prepareInsertCommand(string tableName, ColumnDefinitionPerTypeAndContainer columnDefinitionPerTypeAndContainer)
        {
            CachedCommandEntry res = null;
            if (!_insertCommandPerContainer.TryGetValue(columnDefinitionPerTypeAndContainer, out res))
            {
                res = new CachedCommandEntry();
                res.SetContainer(columnDefinitionPerTypeAndContainer);
                if (res.GetContainer().OrmFields.Count > 0)
                {
                    res.SetCommand(prepareInsertCommand(
                                                        res.GetContainer().OrmTypeInfo.TableName,
                                                        SchemaHelper.GetColumnDefinitionsByEntityFields(columnDefinitionPerTypeAndContainer.OrmFields),
                                                        InsertTemplate));
                }
                else
                {
                    res.SetCommand(prepareInsertCommand(
                                                        commandTemplate: InsertTemplate,
                                                        ormTypeInfo: OrmTypeInfoContainer.OrmTypeInfos
                                                                .Where(t => t.TableName == tableName).FirstOrDefault()));
                }
                _insertCommandPerContainer.Add(columnDefinitionPerTypeAndContainer, res);
            }

            return res.GetCommand();
        }

        // update command
        private SQLiteCommand prepareUpdateCommand(string tableName)
        {
            SQLiteCommand updateCmd = prepareInsertCommand(tableName, _updateCommands);
            if (updateCmd == null)
                updateCmd = prepareUpdateCommand(OrmTypeInfoContainer.OrmTypeInfos
                                                         .Where(t => t.TableName == tableName)
                                                         .FirstOrDefault());

            return updateCmd;
        }
        private SQLiteCommand prepareDeleteCommand(string tableName)
        {
            SQLiteCommand deleteCmd = prepareInsertCommand(tableName, _deleteCommands);
            if (deleteCmd == null)
                deleteCmd = prepareDeleteCommand(OrmTypeInfoContainer.OrmTypeInfos
                                                         .Where(t => t.TableName == tableName)
                                                         .FirstOrDefault());

            return deleteCmd;
        }


        private SQLiteCommand prepareUpsertCommand(string tableName)
        {
            // A cached upsert is returned as the same instance each time, not a clone, so its
            // parameter values carry over between calls until they are overwritten.
            if (_insertOrReplaceCommands.ContainsKey(tableName))
                return _insertOrReplaceCommands[tableName];
            SQLiteCommand upsertCmd = prepareInsertCommand(tableName, _insertOrReplaceCommands);
            if (upsertCmd == null)
            {
                // On a cache miss the upsert covers every column of the type, and INSERT OR
                // REPLACE lets SQLite replace any row with the same key.
                IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(OrmTypeInfoContainer.OrmTypeInfos
                                                         .Where(t => t.TableName == tableName)
                                                         .FirstOrDefault());
                upsertCmd = prepareInsertCommand(tableName, columnDefinitions, InsertOrReplaceTemplate);
            }

            _insertOrReplaceCommands.Add(tableName, upsertCmd);

            return upsertCmd;
        }

        /// <summary>
        /// On a cache hit, the current connection and transaction are attached to the cached
        /// command before it is cloned, so the clone runs inside the open transaction. Callers then
        /// fill the clone's parameters, and the cached template is left unchanged. Returns null on
        /// a miss.
        /// </summary>
        private SQLiteCommand prepareInsertCommand(string tableName, Dictionary<string, SQLiteCommand> source)
        {
            // check cache
            SQLiteCommand cmd = null;
            if (source.TryGetValue(tableName, out cmd))
            {
                cmd.Connection = (SQLiteConnection)Connection;
                cmd.Transaction = (SQLiteTransaction)Transaction;

                cmd = cmd.Clone() as SQLiteCommand;
            }

            return cmd;
        }
        /// <summary>
        /// Shared by the insert and upsert paths, and always keyed in _insertCommands by table
        /// name.
        /// </summary>
        private SQLiteCommand prepareInsertCommand(string commandTemplate, OrmTypeInfo ormTypeInfo)
        {
            // check cache
            if ((_insertCommands.ContainsKey(ormTypeInfo.TableName)) && (_insertCommands[ormTypeInfo.TableName] != null))
                return _insertCommands[ormTypeInfo.TableName];

            IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(ormTypeInfo);
            SQLiteCommand preparedCommand = prepareInsertCommand(SchemaHelper.GetTableName(ormTypeInfo), columnDefinitions, commandTemplate);

            _insertCommands.Add(ormTypeInfo.TableName, preparedCommand);

            return preparedCommand;
        }
        private SQLiteCommand prepareUpdateCommand(OrmTypeInfo ormTypeInfo)
        {
            // check cache
            if ((_updateCommands.ContainsKey(ormTypeInfo.TableName)) && (_updateCommands[ormTypeInfo.TableName] != null))
                return _updateCommands[ormTypeInfo.TableName];

            IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions = SchemaHelper.GetPrimaryKeyColumns(ormTypeInfo);
            IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(ormTypeInfo);
            SQLiteCommand preparedCommand = prepareInsertCommand(SchemaHelper.GetTableName(ormTypeInfo), columnDefinitions, pkColumnDefinitions);

            _updateCommands.Add(ormTypeInfo.TableName, preparedCommand);

            return preparedCommand;
        }
        private SQLiteCommand prepareDeleteCommand(OrmTypeInfo ormTypeInfo)
        {
            // check cache
            if ((_deleteCommands.ContainsKey(ormTypeInfo.TableName)) && (_deleteCommands[ormTypeInfo.TableName] != null))
                return _deleteCommands[ormTypeInfo.TableName];

            IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions = SchemaHelper.GetPrimaryKeyColumns(ormTypeInfo);
            IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(ormTypeInfo);
            SQLiteCommand preparedCommand = prepareDeleteCommand(SchemaHelper.GetTableName(ormTypeInfo), columnDefinitions, pkColumnDefinitions);

            _deleteCommands.Add(ormTypeInfo.TableName, preparedCommand);

            return preparedCommand;
        }

        // insert
        private void fillTable(string tableName, IDataReader reader)
        {
            // Parameters are built from the reader's own schema, so their order matches the
            // reader's column order. CopyValuesToCommandParameters relies on that order.
            using (SQLiteCommand cmd = prepareInsertCommand(tableName, reader))
            {
                try
                {
                    // All rows go through one transaction and one reused command.
                    BeginTransaction();
                    while (reader.Read())
                    {
                        CopyValuesToCommandParameters(reader, cmd);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // The second argument decides whether parameter values are logged. Values are
                    // logged when serialisation is on, or when the error is a missing required
                    // value, so that the null column can be seen.
                    Logger.Instance.Debug($"Trying to run the command {GetCommandLog(cmd, (!_serializeEntityInError ? (e.Message?.ToLower().Contains("is null, but a value is required") ?? false) : true))}");
                    RollBackTransaction();

                    throw;
                }
                finally
                {
                    CommitTransaction();
                }
            }
        }
        /// <summary>
        /// Copies by position: parameter i takes reader column i. Both must therefore come from the
        /// same column list.
        /// </summary>
        protected void CopyValuesToCommandParameters(IDataReader reader, SQLiteCommand command)
        {
            for (int i = 0; i < command.Parameters.Count; ++i)
            {
                (command.Parameters[i] as IDbDataParameter).Value = reader.GetValue(i);
            }
        }

        private SQLiteCommand prepareInsertCommand(string tableName, IDataReader reader)
        {
            // Create the SQL command to insert a new row into table
            IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(reader);
            return prepareInsertCommand(tableName, columnDefinitions, InsertTemplate);
        }

        private SQLiteCommand prepareInsertCommand(string tableName, IList<SchemaHelper.ColumnDefinition> columnDefinitions, string insertCmdTemplate)
        {
            {
                SQLiteCommand command = ((SQLiteConnection)Connection).CreateCommand();

                StringBuilder columns = new StringBuilder();
                StringBuilder values = new StringBuilder();

                for (int j = 0; j < columnDefinitions.Count; ++j)
                {
                    SchemaHelper.ColumnDefinition columnDefinition = columnDefinitions[j];
                    if (columns.Length > 0)
                    {
                        columns.Append(", ");
                        values.Append(", ");
                    }
                    string parameterName = string.Format("@{0}", columnDefinition.ColumnName);
                    columns.AppendFormat("\"{0}\"", columnDefinition.ColumnName);
                    values.Append(parameterName);
                    command.Parameters.Add(parameterName, GetDbTypeFromType(columnDefinition.ColumnType).DbType);
                }

                command.CommandText = string.Format(insertCmdTemplate, tableName, columns.ToString(), values.ToString());

                return command;
            }
        }

        // update
        private SQLiteCommand prepareInsertCommand(string tableName, IList<SchemaHelper.ColumnDefinition> columnDefinitions, IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions)
        {
            {
                SQLiteCommand command = ((SQLiteConnection)Connection).CreateCommand();

                StringBuilder condition = new StringBuilder();
                StringBuilder columns = new StringBuilder();

                for (int j = 0; j < columnDefinitions.Count; ++j)
                {
                    SchemaHelper.ColumnDefinition columnDefinition = columnDefinitions[j];

                    string parameterName = string.Format("@{0}", columnDefinition.ColumnName);
                    string columnValue = string.Format("\"{0}\"={1}", columnDefinition.ColumnName, parameterName);
                    bool any = pkColumnDefinitions.Any(t => t.ColumnName == columnDefinition.ColumnName);
                    if (any)
                    {
                        if (condition.Length > 0)
                            condition.Append(" AND ");

                        condition.Append(columnValue);
                    }
                    else
                    {
                        if (columns.Length > 0)
                            columns.Append(", ");

                        columns.Append(columnValue);
                    }

                    command.Parameters.Add(parameterName, GetDbTypeFromType(columnDefinition.ColumnType).DbType);
                }

                command.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}", tableName, columns.ToString(), condition.ToString());

                return command;
            }
        }
        private SQLiteCommand prepareDeleteCommand(string tableName, IList<SchemaHelper.ColumnDefinition> columnDefinitions, IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions)
        {
            {
                SQLiteCommand command = ((SQLiteConnection)Connection).CreateCommand();

                StringBuilder condition = new StringBuilder();

                for (int j = 0; j < columnDefinitions.Count; ++j)
                {
                    SchemaHelper.ColumnDefinition columnDefinition = columnDefinitions[j];

                    string parameterName = string.Format("@{0}", columnDefinition.ColumnName);
                    string columnValue = string.Format("\"{0}\"={1}", columnDefinition.ColumnName, parameterName);
                    bool any = pkColumnDefinitions.Any(t => t.ColumnName == columnDefinition.ColumnName);
                    if (any)
                    {
                        if (condition.Length > 0)
                            condition.Append(" AND ");

                        condition.Append(columnValue);

                        command.Parameters.Add(parameterName, GetDbTypeFromType(columnDefinition.ColumnType).DbType);
                    }
                }

                command.CommandText = string.Format("DELETE FROM {0} WHERE {1}", tableName, condition.ToString());

                return command;
            }
        }

        public void ExecuteNonQuery(string sql)
        {
            using (System.Data.SQLite.SQLiteCommand command = ((System.Data.SQLite.SQLiteConnection)Connection).CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        protected void DeleteTable(string tableName)
        {
            if (TableExists(tableName))
            {
                string sql = string.Format("drop table \"{0}\"", tableName);
                ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// SQLite returns count(*) as a 64-bit integer, hence the cast to long.
        /// </summary>
        public bool TableExists(string tableName)
        {
            string template = "select count(*) from sqlite_master where type = 'table' and name = @table";
            using (SQLiteCommand command = ((System.Data.SQLite.SQLiteConnection)Connection).CreateCommand())
            {
                command.CommandText = template;
                command.Parameters.Add("@table", DbType.String);
                command.Parameters[0].Value = tableName;

                return (long)command.ExecuteScalar() != 0;
            }
        }

        /// <summary>
        /// A type that is not persistent has its table dropped and recreated on every call, which
        /// discards its rows. The cached insert, upsert and update commands for the table are then
        /// refreshed.
        /// </summary>
        public void CreateTable(System.Data.SQLite.SQLiteConnection connection, OrmTypeInfo ormTypeInfo)
        {
            if (!ormTypeInfo.IsPersistent)
                DeleteTable(SchemaHelper.GetTableName(ormTypeInfo));
            if (!TableExists(SchemaHelper.GetTableName(ormTypeInfo)))
            {
                string sql = CreateTableStatement(ormTypeInfo);
                ExecuteNonQuery(sql);
            }

            // and update this table in prepareInsertCommand and prepareUpdateCommand dictionaries
            updateInsertCmdDictionary(ormTypeInfo);
            updateInsertOrReplaceCmdDictionary(ormTypeInfo);
            updateUpdateCmdDictionary(ormTypeInfo);
        }

        private void updateInsertCmdDictionary(OrmTypeInfo ormTypeInfo)
        {
            string tableName = SchemaHelper.GetTableName(ormTypeInfo);
            SQLiteCommand insertCmd = prepareInsertCommand(InsertTemplate, ormTypeInfo);

            if (_insertCommands.ContainsKey(tableName))
                _insertCommands[tableName] = insertCmd;
            else
                _insertCommands.Add(tableName, insertCmd);
        }

        private void updateInsertOrReplaceCmdDictionary(OrmTypeInfo ormTypeInfo)
        {
            string tableName = SchemaHelper.GetTableName(ormTypeInfo);
            SQLiteCommand upsertCmd = prepareInsertCommand(tableName, SchemaHelper.GetColumns(ormTypeInfo), InsertOrReplaceTemplate);
            if (_insertOrReplaceCommands.ContainsKey(tableName))
                _insertOrReplaceCommands[tableName] = upsertCmd;
            else
                _insertOrReplaceCommands.Add(tableName, upsertCmd);
        }
        private void updateUpdateCmdDictionary(OrmTypeInfo ormTypeInfo)
        {
            string tableName = SchemaHelper.GetTableName(ormTypeInfo);
            SQLiteCommand updateCmd = prepareUpdateCommand(ormTypeInfo);
            if (_updateCommands.ContainsKey(tableName))
                _updateCommands[tableName] = updateCmd;
            else
                _updateCommands.Add(tableName, updateCmd);
        }

        private string CreateTableStatement(OrmTypeInfo ormTypeInfo)
        {
            IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions = SchemaHelper.GetPrimaryKeyColumns(ormTypeInfo);
            // With key columns, the key columns are declared NOT NULL and listed in a PRIMARY KEY
            // clause. Without them, the table is created with no key.
            if (pkColumnDefinitions.Count > 0)
                return string.Format(CreateTableWithPkTemplate, SchemaHelper.GetTableName(ormTypeInfo),
                                                                        GenerateColumns(pkColumnDefinitions, ormTypeInfo),
                                                                        GenerateColumns(pkColumnDefinitions));
            else
                return string.Format(CreateTableTemplate, SchemaHelper.GetTableName(ormTypeInfo),
                                                                        GenerateColumns(null, ormTypeInfo));
        }
        private string GenerateColumns(IList<SchemaHelper.ColumnDefinition> primaryKeyColumns, OrmTypeInfo ormTypeInfo)
        {
            IList<SchemaHelper.ColumnDefinition> columnDefinitions = SchemaHelper.GetColumns(ormTypeInfo);
            return GenerateColumns(columnDefinitions, primaryKeyColumns);
        }
        private string GenerateColumns(IList<SchemaHelper.ColumnDefinition> columnDefinitions, IList<SchemaHelper.ColumnDefinition> primaryKeyColumns)
        {
            StringBuilder sql = new StringBuilder();

            for (int i = 0; i < columnDefinitions.Count; ++i)
            {
                SchemaHelper.ColumnDefinition columnDefinition = columnDefinitions[i];
                if (sql.Length != 0)
                    sql.Append(", ");
                // Column names are double-quoted so that names matching SQL keywords still parse.
                sql.AppendFormat("\"{0}\"", columnDefinition.ColumnName);
                sql.Append(' ');
                sql.Append(GetDbTypeFromType(columnDefinition.ColumnType).SqlTypeExpression);
                if ((primaryKeyColumns != null) && primaryKeyColumns.Any(t => t.ColumnName == columnDefinition.ColumnName))
                    sql.Append(" NOT NULL");
            }
            return sql.ToString();
        }
        private string GenerateColumns(IList<SchemaHelper.ColumnDefinition> pkColumnDefinitions)
        {
            StringBuilder sql = new StringBuilder();

            for (int i = 0; i < pkColumnDefinitions.Count; ++i)
            {
                SchemaHelper.ColumnDefinition pkColumnDefinition = pkColumnDefinitions[i];
                if (sql.Length != 0)
                    sql.Append(", ");
                sql.AppendFormat("\"{0}\"", pkColumnDefinition.ColumnName);
            }
            return sql.ToString();
        }

        /// <summary>
        /// Enums are stored and bound as int (nullable enums as int?).
        /// </summary>
        private TypeMap.SqliteTypeDefinition GetDbTypeFromType(Type t)
        {
            if (t.IsEnum)
                t = typeof(int);
            else if (Nullable.GetUnderlyingType(t)?.IsEnum == true)
                t = typeof(int?);
            return _TypeMap[t];
        }
        private void CopyValuesToCommandParameters(SQLiteCommand command, object from)
        {
            foreach (SQLiteParameter parameter in command.Parameters)
            {
                string parameterName = parameter.ParameterName.Substring(1);
                object value = MemberHelper.GetOrmObjectValue(from, parameterName);
                // A DateTimeOffset is stored as UTC text with millisecond precision. For example,
                // 12:00 at +02:00 is stored as 10:00. The query executor uses the same format, so
                // stored values and query parameters compare as equal strings.
                if (value is DateTimeOffset)
                {
                    DateTimeOffset val = (DateTimeOffset)value;
                    DateTimeOffset dt = val.ToUniversalTime();
                    parameter.Value = dt.ToString(@"yyyy-MM-dd HH:mm:ss.fff");
                }
                else
                    parameter.Value = value;
            }
        }

        /// <summary>
        /// Logs the command and returns a wrapping exception whose message includes the command
        /// text. The original exception is kept as the inner exception.
        /// </summary>
        private Exception NewCommandError<T>(Exception exception, SQLiteCommand command, T entity)
        {
            Logger.Instance.Debug($"Trying to run the command {GetCommandLog(command, (!_serializeEntityInError ? (exception.Message?.ToLower().Contains("is null, but a value is required") ?? false) : true))}");

            return new Exception($"{exception.Message} - There was an exception trying to add a command {GetCommandLog(command, (!_serializeEntityInError ? (exception.Message?.ToLower().Contains("is null, but a value is required") ?? false) : true))}", exception);
        }

        #endregion

        #region entity crud
        /// <summary>
        /// Writes the entity as an insert-or-replace on the table of its runtime type.
        /// </summary>
        public override int StoreEntity<T>(T entity)
        {
            OrmTypeInfo ormTypeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(entity.GetType());
            string tableName = SchemaHelper.GetTableName(ormTypeInfo);
            SQLiteCommand command = prepareUpsertCommand(tableName);

            try
            {
                CopyValuesToCommandParameters(command, entity);
                return command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw NewCommandError(e, command, entity);
            }
        }

        // multiple rows
        public override void StoreEntities<T>(IEnumerable<T> entities)
        {
            // Null or empty input does nothing and opens no transaction.
            if ((entities != null) && (entities.Any()))
            {
                SQLiteCommand cmd = null;
                // Tracks the entity being written when the failure happens, so the error can be
                // attributed to it.
                T currentEntity = default(T);

                try
                {
                    BeginTransaction();
                    string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)));
                    // One prepared command is reused for every entity. Only its parameter values
                    // change between rows.
                    cmd = prepareUpsertCommand(tableName);
                    cmd.Transaction = (System.Data.SQLite.SQLiteTransaction)Transaction;
                    foreach (T entity in entities)
                    {
                        currentEntity = entity;
                        CopyValuesToCommandParameters(cmd, entity);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    RollBackTransaction();

                    throw NewCommandError(e, cmd, currentEntity);
                }
                finally
                {
                    CommitTransaction();
                }
            }
        }

        public override int InsertEntity<T>(T entity)
        {
            OrmTypeInfo ormTypeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(entity.GetType());
            if (ormTypeInfo == null)
                Debugger.Break();
            string tableName = SchemaHelper.GetTableName(ormTypeInfo);
            SQLiteCommand insertCommand = prepareInsertCommand(tableName);

            CopyValuesToCommandParameters(insertCommand, entity);

            try
            {
                return insertCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw NewCommandError(e, insertCommand, entity);
            }
        }

        /// <summary>
        /// columnDefinitions, when given, must be a ColumnDefinitionPerTypeAndContainer, and it
        /// selects which columns are inserted. Null inserts every column of the entity's runtime
        /// type.
        /// </summary>
        public override int InsertEntity<T>(T entity, Object columnDefinitions)
        {
            SQLiteCommand insertCommand = null;
            if (columnDefinitions != null)
                insertCommand = prepareInsertCommand(((ColumnDefinitionPerTypeAndContainer)columnDefinitions).OrmTypeInfo.TableName, (ColumnDefinitionPerTypeAndContainer)columnDefinitions);
            else
            {
                string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(entity.GetType()));
                insertCommand = prepareInsertCommand(tableName);
            }

            CopyValuesToCommandParameters(insertCommand, entity);

            try
            {
                insertCommand.Transaction = (System.Data.SQLite.SQLiteTransaction)Transaction;
                return insertCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw NewCommandError(e, insertCommand, entity);
            }
        }

        // multiple rows
        public override void InsertEntities<T>(IEnumerable<T> entities)
        {
            if ((entities != null) && (entities.Any()))
            {
                SQLiteCommand cmd = null;
                T currentEntity = default(T);

                try
                {
                    BeginTransaction();
                    string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)));
                    cmd = prepareInsertCommand(tableName);
                    cmd.Transaction = (System.Data.SQLite.SQLiteTransaction)Transaction;
                    foreach (T entity in entities)
                    {
                        currentEntity = entity;
                        CopyValuesToCommandParameters(cmd, entity);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    RollBackTransaction();

                    throw NewCommandError(e, cmd, currentEntity);
                }
                finally
                {
                    CommitTransaction();
                }
            }
        }

        /// <summary>
        /// Without serialisation only the SQL text is logged. With it, every "name:value" pair is
        /// appended on a new line.
        /// </summary>
        public static string GetCommandLog(SQLiteCommand command, bool serializeEntityInError)
        {
            string result = command.CommandText;
            if (serializeEntityInError)
            {
                result += "\n";
                foreach (System.Data.SQLite.SQLiteParameter parameter in command.Parameters)
                    result += $"{parameter.ParameterName}:{parameter.Value} ";
            }
            return result;
        }

        public override int UpdateEntity<T>(T entity)
        {
            SQLiteCommand cmd = null;
            try
            {
                string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(entity.GetType()));
                cmd = prepareUpdateCommand(tableName);
                CopyValuesToCommandParameters(cmd, entity);

                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw NewCommandError(e, cmd, entity);
            }
        }

        // multiple rows
        public override void UpdateEntities<T>(IEnumerable<T> entities)
        {
            if ((entities != null) && (entities.Any()))
            {
                SQLiteCommand cmd = null;
                T currentEntity = default(T);

                try
                {
                    BeginTransaction();
                    string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)));
                    cmd = prepareUpdateCommand(tableName);
                    cmd.Transaction = (System.Data.SQLite.SQLiteTransaction)Transaction;
                    foreach (T entity in entities)
                    {
                        currentEntity = entity;
                        CopyValuesToCommandParameters(cmd, entity);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    RollBackTransaction();

                    throw NewCommandError(e, cmd, currentEntity);
                }
                finally
                {
                    CommitTransaction();
                }
            }
        }
        public override int DeleteEntity<T>(T entity)
        {
            string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(entity.GetType()));
            SQLiteCommand command = prepareDeleteCommand(tableName);
            try
            {
                CopyValuesToCommandParameters(command, entity);
                return command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                throw NewCommandError(e, command, entity);
            }
        }

        // multiple rows
        public override void DeleteEntities<T>(IEnumerable<T> entities)
        {
            if ((entities != null) && (entities.Any()))
            {
                SQLiteCommand cmd = null;
                T currentEntity = default(T);

                try
                {
                    BeginTransaction();
                    string tableName = SchemaHelper.GetTableName(OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)));
                    cmd = prepareDeleteCommand(tableName);
                    cmd.Transaction = (System.Data.SQLite.SQLiteTransaction)Transaction;
                    foreach (T entity in entities)
                    {
                        currentEntity = entity;
                        CopyValuesToCommandParameters(cmd, entity);
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    RollBackTransaction();

                    throw NewCommandError(e, cmd, currentEntity);
                }
                finally
                {
                    CommitTransaction();
                }
            }
        }

        #endregion

        #endregion private manipulation and access methods

        /*******************************************************************************************************/
        // ********   Action methods (QUERY EXECUTION)
        /*******************************************************************************************************/
        #region query execution

        public override IEntityTable<T> GetTable<T>(string tableId)
        {
            // Only an OrmTypeInfoMapping remaps the element type. Other mappings fall through to
            // the base table.
            if (Mapping as OrmTypeInfoMapping != null)
            {
                Type t = typeof(T);

                OrmTypeInfo typeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(t);
                if (typeInfo != null)
                {
                    IQToolkit.Data.Common.MappingEntity entity = Mapping.GetEntity(t, tableId);
                    if (t != typeInfo.DatabaseType)
                    {
                        // If the mapped entity type is a strict subtype of T, the table is built
                        // on OriginalType; otherwise it is built on ActualType.
                        if ((t.IsAssignableFrom(entity.EntityType)) && (t != entity.EntityType))
                            return (IEntityTable<T>)base.GetTable(new BasicMapping.BasicMappingEntity(typeInfo.OriginalType, tableId));
                        else
                            return (IEntityTable<T>)base.GetTable(new BasicMapping.BasicMappingEntity(typeInfo.ActualType, tableId));
                    }
                }
            }

            return base.GetTable<T>(tableId);
        }

        protected override IQToolkit.Data.Common.QueryExecutor CreateExecutor()
        {
            return new SqliteQueryExecutor(this);
        }

        private sealed class SqliteQueryExecutor : IQToolkit.Data.DbEntityProvider.Executor
        {
            public SqliteQueryExecutor(IQToolkit.Data.DbEntityProvider provider)
                : base(provider)
            {
            }

            protected override void AddParameter(System.Data.Common.DbCommand command, QueryParameter parameter, object paramValue)
            {
                System.Data.Common.DbParameter p = command.CreateParameter();
                p.ParameterName = parameter.Name;
                // Null values are sent as DBNull, so they bind as SQL NULL.
                p.Value = paramValue ?? DBNull.Value;
                if (paramValue is DateTimeOffset)
                {
                    DateTimeOffset val = (DateTimeOffset)paramValue;
                    DateTimeOffset dt = val.ToUniversalTime();
                    p.Value = dt.ToString(@"yyyy-MM-dd HH:mm:ss.fff");
                }
                command.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Pairs a column-set container with the insert command built for it.
        /// </summary>
        private sealed class CachedCommandEntry
        {
            private ColumnDefinitionPerTypeAndContainer _container;
            private SQLiteCommand _command;

            public ColumnDefinitionPerTypeAndContainer GetContainer()
            {
                return _container;
            }

            public void SetContainer(ColumnDefinitionPerTypeAndContainer container)
            {
                _container = container;
            }

            public SQLiteCommand GetCommand()
            {
                return _command;
            }

            public void SetCommand(SQLiteCommand command)
            {
                _command = command;
            }
        }

        #endregion
    }
}
