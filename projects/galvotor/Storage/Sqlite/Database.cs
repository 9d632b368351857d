using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using galvotor.Library.Orm.TypeInfo;
#if ENTITYFRAMEWORK
using galvotor.Storage.Ef;
#endif
using IQToolkit;
using IQToolkit.Data;
using IQToolkit.Data.Common;
using IQToolkit.Data.SQLite;

namespace galvotor.Storage.Sqlite
{
    public partial class Database : IStorage, IDisposable
    {
        #region PRIVATE MEMBERS

        private readonly OrmTypeInfoContainer _ormTypeInfoContainer;
        private Type _typeWithContext;
        private bool _serializeEntityInError;

        protected StoreWriter _storeWriter;
        protected StoreReader _storeReader;

        #region Entity

#if ENTITYFRAMEWORK
        private DataBase _entityDataBase;
#endif
        private string _fileName;
        private bool _disposed;
        private readonly ConcurrentDictionary<Guid, DBEntityProvider> _sessions = new ConcurrentDictionary<Guid, DBEntityProvider>();
        private DBEntityProvider _session;
        private static MethodInfo _getIqueryableDataSourceMethod;

        #endregion

        #endregion
     
        public Database(OrmTypeInfoContainer ormTypeInfoContainer, string fileName, bool serializeEntityInError)
        {
            _ormTypeInfoContainer = ormTypeInfoContainer;
            _serializeEntityInError = serializeEntityInError;

            _storeReader = new StoreReader(ormTypeInfoContainer);
            _storeWriter = new StoreWriter(ormTypeInfoContainer);

            // The path is resolved to absolute once, and the reader uses the same resolved name.
            _fileName = ConnectionHelper.GetAbsolutePathBase(fileName);
            _storeReader.FileName = _fileName;
        }

        public bool SerializeEntityInError
        {
            get => _serializeEntityInError;
            // The value reaches the shared session only. Keyed sessions keep the value they were
            // created with.
            set
            {
                if (_session != null)
                    _session.SerializeEntityInError = value;
                _serializeEntityInError = value;
            }
        }

        /// <summary>
        /// This rebuilds the context on a fresh connection. It does nothing until SetEntityDatabase
        /// has been called.
        /// </summary>
        public void ResetContext()
        {
            if (_typeWithContext != null)
                SetEntityDatabase(_typeWithContext);
        }

        /// <summary>
        /// The type needs a constructor taking (connection, bool). Each DbSet property is bound to
        /// every registered type info of its element type before the model is compiled once.
        /// Without the Entity Framework branch (ENTITYFRAMEWORK) only the type is kept, and the
        /// sessions read through their IQToolkit tables.
        /// </summary>
        public void SetEntityDatabase(Type type)
        {
            _typeWithContext = type;
#if ENTITYFRAMEWORK

            _entityDataBase = (DataBase)Activator.CreateInstance(type, ConnectionHelper.CreateOpenConnection(_fileName), false);
            foreach (var dbSetInfo in type.GetProperties().Where(NavigationPropertyInfoExtension.IsDbSet))
            {
                var propertyType = dbSetInfo.PropertyType.GetGenericArguments().FirstOrDefault();
                foreach (var ormTypeInfo in _ormTypeInfoContainer.OrmTypeInfos.Where(it => it.ActualType == propertyType))
                    _entityDataBase.SetTypeBasedSet(ormTypeInfo, dbSetInfo.Name);
            }

            _entityDataBase.CompileModel();
            // Only the shared session is repointed. Keyed sessions keep the entity database they
            // were created with.
            if (_session != null)
                _session.EntityDatabase = _entityDataBase;
#endif
        }

        public OrmTypeInfoContainer OrmTypeInfoContainer => _ormTypeInfoContainer;

        /// <summary>
        /// Each read opens a new connection, which the caller must dispose.
        /// </summary>
        public IDbConnection Connection => ConnectionHelper.CreateOpenConnection(_fileName);

        public string FileName => _fileName;

        /// <summary>
        /// This is an iterator, so the query runs on first enumeration, on the connection that
        /// ConnectionHelper keeps open for the file.
        /// </summary>
        public IEnumerable<string> GetTables()
        {
            var cnn = ConnectionHelper.CreateOpenConnection(_fileName);
           
                using (var cmd = new SQLiteCommand(cnn))
                using (var list = new StringWriter())
                {
                    var sb = new StringBuilder();
                    sb.Append($"select name ");
                    sb.Append($" from sqlite_master");
                    // Only tables whose names end with the history postfix are listed, so a mapped
                    // table without a history companion (StoreWriter.CreateTable makes one) is
                    // never returned.
                    sb.Append($" where type = 'table' and name LIKE '%{StoreWriter.HistoryTablePostFix}'");  
                    sb.Append($" order by name; ");

                    cmd.CommandText = sb.ToString();

                    using (var r = cmd.ExecuteReader())
                    {
                        for (var i = 0; i < r.FieldCount; i++)
                            list.Write("{0}   ", r.GetName(i));
                        list.WriteLine();

                        while (r.Read())
                        {
                            for (var i = 0; i < r.FieldCount; i++)
                                list.Write("{0};", r[i]);
                            list.WriteLine();

                            // The postfix is stripped to give the base table name that IsNotMapped
                            // compares with. Replace removes every occurrence, not only the
                            // trailing one.
                            yield return r.GetString(0).Replace(StoreWriter.HistoryTablePostFix,"");
                        }
                    }
                }
            }
        /// <summary>
        /// The destination table is recreated from the reader's schema before the rows are copied.
        /// </summary>
        public void DumpData(IDataReader reader, string destinationTable)
        {
            var cnn = ConnectionHelper.CreateOpenConnection(_fileName);
            _storeWriter.RecreateTableFromReader(cnn, reader, destinationTable);
        }

        public IDataReader ExecuteQuery(string sql)
        {
            return _storeReader.ExecuteQuery(sql);
        }

        /// <summary>
        /// Closes the connection the last ExecuteQuery ran on; the next use of the file opens it
        /// again.
        /// </summary>
        public void CloseConnection()
        {
            if (_storeReader.connection != null)
                ConnectionHelper.Close(_storeReader.connection);
        }

        public void ExecuteNonQuery(string sql)
        {
            _storeWriter.ExecuteNonQuery(_storeReader.GetConnection(), sql);
        }

        public int ExecuteNonQueryWithResult(string sql)
        {
            return _storeWriter.ExecuteNonQueryWithResult(_storeReader.GetConnection(), sql);
        }

        public IDataReader ReadTable(string tableName, int numberOfRows, int offset)
        {
            // Negative paging values are clamped to zero, so a negative count gives LIMIT 0 and
            // returns no rows.
            if (numberOfRows < 0) numberOfRows = 0;
            if (offset < 0) offset = 0;
            // Embedded double quotes are doubled so the name stays one identifier, e.g. a"b
            // becomes "a""b". A null name becomes the empty identifier "".
            var quotedTableName = "\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"";
            var sql = $"Select * From {quotedTableName} LIMIT {numberOfRows} OFFSET {offset}";
            return ExecuteQuery(sql);
        }

        public void CreateTable(OrmTypeInfo ormTypeInfo,  bool updateTableAddOnly = false)
        {
            var cnn = ConnectionHelper.CreateOpenConnection(_fileName);
            _storeWriter.CreateTable(cnn, ormTypeInfo, updateTableAddOnly);
        }

        /// <summary>
        /// The lookup finds the generic CreateTable&lt;T&gt;, the only generic overload. The result
        /// is cached in a static field shared by all instances.
        /// </summary>
        private MethodInfo _createTableMethodInfo()
        {
            if (_createTableMethodInfoDbAccess == null)
                _createTableMethodInfoDbAccess = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(it => it.Name == "CreateTable" && it.IsGenericMethodDefinition).FirstOrDefault();
            return _createTableMethodInfoDbAccess;
        }

        public void CreateTable(Type type)
        {
            _createTableMethodInfo().MakeGenericMethod(type).Invoke(this, null);
        }

        public void CreateTable<T>()
        {
            var cnn = ConnectionHelper.CreateOpenConnection(_fileName); 
            var ormTypeInfo = _ormTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T));
            _storeWriter.CreateTable(cnn, ormTypeInfo, false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls are no-ops. Only the store reader and writer are disposed here.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {

            if (!_disposed)
            {
                if (disposing)
                {
                    _storeWriter.Dispose();
                    _storeReader.Dispose();
                }

                _disposed = true;
            }
        }

        public IQueryable<T> Get<T>()
        {
            var tableName = _ormTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)).TableName;
            var mapping = new OrmTypeInfoMapping(_ormTypeInfoContainer);
            var policy = new OrmTypeEntityPolicy(_ormTypeInfoContainer);
            return _storeReader.GetTable<T>(tableName,mapping, policy);
        }

        public IQueryable<T> Get<T>(EntityPolicy policy)
        {
            var tableName = _ormTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T)).TableName;
            var mapping = new OrmTypeInfoMapping(_ormTypeInfoContainer);
            return _storeReader.GetTable<T>(tableName, mapping, policy);
        }

        /// <summary>
        /// The shared session is created and cached only when neither mapping nor policy is given.
        /// If either is passed, every call builds a new provider that is not stored. A mapping must
        /// be an OrmTypeInfoMapping, or the cast throws.
        /// </summary>
        public  IDbEntityProvider Session(QueryMapping mapping = null, EntityPolicy policy = null)
        {
            DBEntityProvider result = null;
            var resolvedMapping = mapping != null
                ? (OrmTypeInfoMapping)mapping
                : new OrmTypeInfoMapping(_ormTypeInfoContainer);
            var resolvedPolicy = policy ?? new OrmTypeEntityPolicy(OrmTypeInfoContainer);
            if ((_session == null) || (mapping != null) || (policy != null))
            {
                result = new DBEntityProvider(ConnectionHelper.CreateOpenConnection(_fileName), new SQLiteLanguage(), resolvedMapping, resolvedPolicy,
#if ENTITYFRAMEWORK
                    _entityDataBase,
#endif
                    _serializeEntityInError)
                {
#if ENTITYFRAMEWORK
                    EntityDatabase = _entityDataBase,
#endif
                    OrmTypeInfoContainer = _ormTypeInfoContainer
                };

                if ((_session == null) && (mapping == null) && (policy == null))
                     _session = result;
            }
            else
                return _session;
            return result;
        }

        public void RemoveSessionById(Guid sessionId)
        {
            DBEntityProvider dbEntityProvider = null;
            // An unknown id is a no-op.
            _sessions.TryRemove(sessionId, out dbEntityProvider);
        }

        /// <summary>
        /// A provider registered under several ids is removed under all of them. The keys are
        /// copied first and then removed.
        /// </summary>
        public void RemoveSession(IDbEntityProvider session)
        {
            if (_session == session)
                _session = null;
            foreach (var instanceId in _sessions.Where(it => it.Value == session).Select(it => it.Key).ToList())
            {
                _sessions.TryRemove(instanceId, out _);
            }
        }



        /// <summary>
        /// A session is cached per id. Mapping and policy only take effect when the id is first
        /// seen; later calls get the existing provider unchanged.
        /// </summary>
        public IDbEntityProvider Session(Guid sessionId, QueryMapping mapping = null, EntityPolicy policy = null)
        {
            DBEntityProvider session = null;
            if (!_sessions.TryGetValue(sessionId, out session))
            {
                var resolvedMapping = mapping != null
                    ? (OrmTypeInfoMapping)mapping
                    : new OrmTypeInfoMapping(_ormTypeInfoContainer);
                var resolvedPolicy = policy ?? new OrmTypeEntityPolicy(OrmTypeInfoContainer);
                session = new DBEntityProvider(ConnectionHelper.CreateOpenConnection(_fileName), new SQLiteLanguage(), resolvedMapping,
                    resolvedPolicy,
#if ENTITYFRAMEWORK
                    _entityDataBase,
#endif
                    _serializeEntityInError)
                {
                    OrmTypeInfoContainer = _ormTypeInfoContainer,
                    Cache = new QueryCache(1)
                };
                // If another thread added the same id first, TryAdd fails and this call returns
                // its own unregistered provider.
                _sessions.TryAdd(sessionId, session);
            }
            return session;
        }

        public IQueryable<T> CreateQuery<T>()
        {
            return Session().GetTable<T>();
        }

        /// <summary>
        /// The expression must have been built on CreateQuery&lt;T&gt;(), whose table it reads.
        /// </summary>
        public IQueryable<T> CreateQuery<T>(System.Linq.Expressions.Expression expression)
        {
            return CreateQuery<T>().Provider.CreateQuery<T>(expression);
        }

        public IQueryable<T> GetIqueryableDataSourceFromIqueryableDataSource<T>(IQueryable<T> datasource, List<string> filters)
        {
            var dataSource = datasource;
            // Null filters return the source unchanged. Otherwise, filters are applied in list
            // order.
            if (filters != null)
                foreach (var filter in filters)
                    dataSource = dataSource.AddFilter(filter);
            return dataSource;
        }

        /// <summary>
        /// A supplied policy is returned as is. Otherwise, foreign keys of the type are included,
        /// and for single-valued references the foreign keys of the referenced type too, so the
        /// include goes two levels deep.
        /// </summary>
        public EntityPolicy GetPolicyFromOrmTypeInfo(OrmTypeInfo ormTypeInfo, EntityPolicy policy)
        {
            var resolvedPolicy = policy;
            if (resolvedPolicy == null)
            {
                resolvedPolicy = new OrmTypeEntityPolicy(ormTypeInfo.OrmTypeInfoContainer);
                foreach (var foreignKeyInfo in ormTypeInfo.ForeignKeys)
                {
                    var property = ormTypeInfo.ActualType.GetProperty(foreignKeyInfo.MyField);
                    if (!resolvedPolicy.IsIncluded(property))
                        resolvedPolicy.Include(property, false);

                    if (!foreignKeyInfo.IsCollection)
                    {
                        var navigatedOrmTypeInfo =
                            OrmTypeInfoContainer.TryGetAndRegisterOrmType(foreignKeyInfo.NavigationMember.Type);
                        foreach (var navigatedForeignKeyInfo in navigatedOrmTypeInfo.ForeignKeys)
                        {
                            property = navigatedOrmTypeInfo.ActualType.GetProperty(navigatedForeignKeyInfo.MyField);
                            if (!resolvedPolicy.IsIncluded(property))
                                resolvedPolicy.Include(property, false);
                        }
                    }
                }
            }

            return resolvedPolicy;
        }


        private static MethodInfo _createTableMethodInfoDbAccess;




        /// <summary>
        /// The method is looked up once and cached statically for all instances.
        /// </summary>
        private static MethodInfo _getIqueryableDataSourceMethodInfo()
        {
            if (_getIqueryableDataSourceMethod == null)
                _getIqueryableDataSourceMethod = typeof(DbEntityProvider).GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(it =>
                    it.Name == "GetIqueryableDataSource" && it.IsGenericMethodDefinition &&
                    it.GetParameters().Length == 2).FirstOrDefault();
            return _getIqueryableDataSourceMethod;
        }

        private static void SetMethodInfo(MethodInfo methodInfo) => _getIqueryableDataSourceMethod = methodInfo;

        public IQueryable<T> GetIqueryableDataSource<T>(List<string> filters, IDbEntityProvider session, Type actualType)
        {
            return (IQueryable<T>)_getIqueryableDataSourceMethodInfo().MakeGenericMethod(typeof(T)).Invoke(session, new object[] {filters, actualType});
            
        }



        public IQueryable<T> GetNamedIqueryableDataSource<T>(List<string> filters,
            EntityPolicy policy,
            Guid sessionId,
            QueryMapping mapping = null)
        {
            var ormTypeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T));
            var resolvedPolicy = GetPolicyFromOrmTypeInfo(ormTypeInfo, policy);


            return GetIqueryableDataSource<T>(filters, Session(sessionId, mapping, resolvedPolicy), ormTypeInfo.ActualType);
        }

        public IQueryable<T> GetIqueryableDataSource<T>(List<string> filters, EntityPolicy policy = null,
            QueryMapping mapping = null)
        {
            var ormTypeInfo = OrmTypeInfoContainer.TryGetAndRegisterOrmType(typeof(T));
            // GetPolicyFromOrmTypeInfo never returns null here, so Session always builds a new
            // provider and the cached shared session is not reused.
            var resolvedPolicy = GetPolicyFromOrmTypeInfo(ormTypeInfo, policy);
            return GetIqueryableDataSource<T>(filters, Session(mapping, resolvedPolicy), ormTypeInfo.ActualType);

        }

        /// <summary>
        /// Drops from the database the tables
        /// that are not mapped to any class
        /// </summary>
        public void DropUnusedTables()
        {
            var cnn = ConnectionHelper.CreateOpenConnection(FileName);
            // ToList finishes reading sqlite_master and releases that reader before any table is
            // dropped.
            foreach (var tableName in GetTables().Where(IsNotMapped).ToList())
                _storeWriter.DropTableIfExists(cnn, tableName);
        }

        public void Encrypt()
        { 
            ConnectionHelper.Encrypt(FileName);
            
        }

        public void Decrypt()
        {
            ConnectionHelper.Decrypt(FileName);

        }

        private bool IsNotMapped(string tableName)
        {
            // This is an exact, case-sensitive match against the mapped table names.
            return !OrmTypeInfoContainer.OrmTypeInfos.Any(ti => ti.TableName == tableName);
        }



    }
}
