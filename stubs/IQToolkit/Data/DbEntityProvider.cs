// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using IQToolkit.Data.Common;

namespace IQToolkit.Data
{
    /// <summary>
    /// Entity provider over a DbConnection. A table is read with a plain SELECT through the
    /// mapping (table name, column members), each row is built into an entity, the included
    /// associations are filled from the related tables by their keys, and the query itself
    /// (Where, OrderBy, Select, ...) runs over the loaded entities with LINQ to objects.
    /// The entity writes are the derived provider's (DBEntityProvider).
    /// </summary>
    public class DbEntityProvider : IDbEntityProvider
    {
        private static readonly MethodInfo getTableMethod = typeof(DbEntityProvider).GetMethods()
            .First(m => m.Name == nameof(GetTable) && m.IsGenericMethodDefinition && m.GetParameters().Length == 1);
        private static readonly MethodInfo getEntitiesMethod = typeof(DbEntityProvider).GetMethod(nameof(GetEntities));
        private static readonly MethodInfo createTableMethod = typeof(DbEntityProvider).GetMethod(nameof(CreateTable), BindingFlags.NonPublic | BindingFlags.Instance);

        private QueryExecutor executor;
        private int transactionDepth;

        public DbEntityProvider(DbConnection connection, QueryLanguage language, QueryMapping mapping, QueryPolicy policy)
        {
            Connection = connection;
            Language = language;
            Mapping = mapping;
            Policy = policy;
        }

        public DbConnection Connection { get; }
        public DbTransaction Transaction { get; private set; }
        public QueryLanguage Language { get; }
        public QueryMapping Mapping { get; }
        public QueryPolicy Policy { get; }

        /// <summary>
        /// Keeps the compiled row readers; null compiles them for every query.
        /// </summary>
        public QueryCache Cache { get; set; }

        /// <summary>
        /// A provider of the same kind on another connection, mapping and policy.
        /// </summary>
        public virtual DbEntityProvider New(DbConnection connection, QueryMapping mapping, QueryPolicy policy)
        {
            return new DbEntityProvider(connection, Language, mapping, policy);
        }

        protected virtual QueryExecutor CreateExecutor()
        {
            return new Executor(this);
        }

        private QueryExecutor GetExecutor()
        {
            return executor ?? (executor = CreateExecutor());
        }

        #region tables

        public virtual IEntityTable<T> GetTable<T>()
        {
            return GetTable<T>(null);
        }

        public virtual IEntityTable<T> GetTable<T>(string tableId)
        {
            return new EntityTable<T>(this, Mapping.GetEntity(typeof(T), tableId));
        }

        public IEntityTable GetTable(Type type)
        {
            return (IEntityTable)getTableMethod.MakeGenericMethod(type).Invoke(this, new object[] { null });
        }

        /// <summary>
        /// The table of entity.ElementType that materializes entity.EntityType.
        /// </summary>
        public virtual IEntityTable GetTable(MappingEntity entity)
        {
            return (IEntityTable)createTableMethod.MakeGenericMethod(entity.ElementType).Invoke(this, new object[] { entity });
        }

        private IEntityTable CreateTable<T>(MappingEntity entity)
        {
            return new EntityTable<T>(this, entity);
        }

        /// <summary>
        /// The table of T; filters (string expressions) are applied by the derived provider.
        /// </summary>
        public virtual IQueryable<T> GetEntities<T>(List<string> filters = null)
        {
            if (filters != null && filters.Count > 0)
                throw new NotSupportedException("String filters are applied by the derived provider.");
            return GetTable<T>();
        }

        /// <summary>
        /// GetEntities of actualType (the stored type of T) seen as T.
        /// </summary>
        public virtual IQueryable<T> GetIqueryableDataSource<T>(List<string> filters, Type actualType)
        {
            if (actualType == null || actualType == typeof(T))
                return GetEntities<T>(filters);
            return ((IQueryable)getEntitiesMethod.MakeGenericMethod(actualType).Invoke(this, new object[] { filters })).Cast<T>();
        }

        #endregion

        #region entity writes (implemented by the derived provider)

        public virtual int InsertEntity<T>(T entity) { throw WriteNotSupported(); }
        public virtual int InsertEntity<T>(T entity, object columnDefinitions) { throw WriteNotSupported(); }
        public virtual void InsertEntities<T>(IEnumerable<T> entities) { throw WriteNotSupported(); }
        public virtual int StoreEntity<T>(T entity) { throw WriteNotSupported(); }
        public virtual void StoreEntities<T>(IEnumerable<T> entities) { throw WriteNotSupported(); }
        public virtual int UpdateEntity<T>(T entity) { throw WriteNotSupported(); }
        public virtual void UpdateEntities<T>(IEnumerable<T> entities) { throw WriteNotSupported(); }
        public virtual int DeleteEntity<T>(T entity) { throw WriteNotSupported(); }
        public virtual void DeleteEntities<T>(IEnumerable<T> entities) { throw WriteNotSupported(); }

        private Exception WriteNotSupported()
        {
            return new NotSupportedException(GetType().Name + " does not write entities.");
        }

        #endregion

        #region transactions and commands

        public virtual void BeginTransaction()
        {
            if (transactionDepth == 0)
                Transaction = Connection.BeginTransaction();
            transactionDepth++;
        }

        public virtual void CommitTransaction()
        {
            if (Transaction == null)
                return;
            transactionDepth--;
            if (transactionDepth <= 0)
            {
                DbTransaction transaction = Transaction;
                Transaction = null;
                transactionDepth = 0;
                transaction.Commit();
                transaction.Dispose();
            }
        }

        public virtual void RollBackTransaction()
        {
            DbTransaction transaction = Transaction;
            Transaction = null;
            transactionDepth = 0;
            if (transaction != null)
            {
                transaction.Rollback();
                transaction.Dispose();
            }
        }

        public virtual int ExecuteCommand(string commandText)
        {
            return GetExecutor().ExecuteCommand(new QueryCommand(commandText, null), new object[0]);
        }

        #endregion

        #region reading

        /// <summary>
        /// Reads the entity's table, or the rows whose keyMembers equal keyValues, with the
        /// included associations. path holds the associations being filled above this read, so
        /// a cycle of includes ends.
        /// </summary>
        internal List<object> ReadEntities(MappingEntity entity, IList<MemberInfo> keyMembers, IList<object> keyValues, HashSet<MemberInfo> path)
        {
            var translator = new QueryTranslator(Language, Mapping);
            // The command is the plain SELECT of the whole table, with at most a WHERE on key
            // columns added below. In this stub nothing else of the caller's query reaches the
            // database, unlike IQToolkit, which translates the query expression into SQL.
            ProjectionExpression projection = translator.Mapper.GetQueryExpression(entity);
            Func<IDataRecord, object> projector = GetProjector(entity, projection);

            QueryCommand command = projection.Select;
            object[] values = new object[0];
            if (keyMembers != null)
            {
                var parameters = new List<QueryParameter>();
                var conditions = new List<string>();
                if (keyMembers.Count == 1)
                {
                    // One key member: WHERE key IN (@p0, @p1, ...)
                    Type type = TypeHelper.GetMemberType(keyMembers[0]);
                    for (int i = 0; i < keyValues.Count; i++)
                        parameters.Add(new QueryParameter("@p" + i, type, Language.TypeSystem.GetColumnType(type)));
                    conditions.Add(Language.Quote(keyMembers[0].Name) + " IN (" + string.Join(", ", parameters.Select(p => p.Name)) + ")");
                }
                else
                {
                    // Several key members: one row, WHERE k1 = @p0 AND k2 = @p1 ...
                    for (int i = 0; i < keyMembers.Count; i++)
                    {
                        Type type = TypeHelper.GetMemberType(keyMembers[i]);
                        parameters.Add(new QueryParameter("@p" + i, type, Language.TypeSystem.GetColumnType(type)));
                        conditions.Add(Language.Quote(keyMembers[i].Name) + " = @p" + i);
                    }
                }
                command = new QueryCommand(command.CommandText + " WHERE " + string.Join(" AND ", conditions), parameters);
                values = keyValues.ToArray();
            }

            List<object> result = GetExecutor().Execute(command, projector, values).ToList();
            LoadIncludes(entity, result, path ?? new HashSet<MemberInfo>());
            return result;
        }

        internal object ReadById(MappingEntity entity, object id)
        {
            List<MemberInfo> keys = Mapping.GetPrimaryKeyMembers(entity).ToList();
            if (keys.Count == 0)
                throw new InvalidOperationException("The table of " + entity.EntityType.Name + " has no primary key.");
            object[] values = keys.Count == 1 ? new[] { id } : ((IEnumerable)id).Cast<object>().ToArray();
            return ReadEntities(entity, keys, values, null).FirstOrDefault();
        }

        private Func<IDataRecord, object> GetProjector(MappingEntity entity, ProjectionExpression projection)
        {
            Expression body = projection.Projector is EntityExpression ee ? ee.Expression : projection.Projector;
            Func<Delegate> compile = () => Expression.Lambda<Func<IDataRecord, object>>(
                Expression.Convert(body, typeof(object)), projection.Row).Compile();
            if (Cache == null)
                return (Func<IDataRecord, object>)compile();
            string key = entity.EntityType.AssemblyQualifiedName + "|" + projection.Select.CommandText + "|" + body;
            return (Func<IDataRecord, object>)Cache.GetOrAdd(key, compile);
        }

        /// <summary>
        /// Fills every included association member of the entities: the related rows are read by
        /// the association's related key members and matched to each entity by its key members.
        /// </summary>
        private void LoadIncludes(MappingEntity entity, List<object> entities, HashSet<MemberInfo> path)
        {
            if (entities.Count == 0 || Policy == null)
                return;
            foreach (MemberInfo member in Mapping.GetMappedMembers(entity))
            {
                if (!Mapping.IsAssociationRelationship(entity, member) || !Policy.IsIncluded(member) || path.Contains(member))
                    continue;
                List<MemberInfo> keys = Mapping.GetAssociationKeyMembers(entity, member).ToList();
                List<MemberInfo> relatedKeys = Mapping.GetAssociationRelatedKeyMembers(entity, member).ToList();
                if (keys.Count == 0 || keys.Count != relatedKeys.Count || keys.Contains(null) || relatedKeys.Contains(null))
                    continue;
                MappingEntity relatedEntity = Mapping.GetRelatedEntity(entity, member);
                var innerPath = new HashSet<MemberInfo>(path) { member };

                List<object> related;
                var distinctKeys = entities.Select(e => KeyValues(e, keys)).Where(k => k != null)
                    .GroupBy(KeyText).Select(g => g.First()).ToList();
                if (distinctKeys.Count == 0)
                    related = new List<object>();
                else if (relatedKeys.Count == 1 && distinctKeys.Count <= 500)
                    related = ReadEntities(relatedEntity, relatedKeys, distinctKeys.Select(k => k[0]).ToList(), innerPath);
                else
                    related = ReadEntities(relatedEntity, null, null, innerPath);
                ILookup<string, object> byKey = related.Select(r => new { Row = r, Key = KeyValues(r, relatedKeys) })
                    .Where(r => r.Key != null).ToLookup(r => KeyText(r.Key), r => r.Row);

                Type memberType = TypeHelper.GetMemberType(member);
                bool isCollection = memberType != typeof(string) && memberType != typeof(byte[]) && typeof(IEnumerable).IsAssignableFrom(memberType);
                foreach (object e in entities)
                {
                    object[] key = KeyValues(e, keys);
                    IEnumerable<object> matches = key == null ? Enumerable.Empty<object>() : byKey[KeyText(key)];
                    object value;
                    if (isCollection)
                    {
                        value = MakeCollection(memberType, matches);
                        if (Policy is EntityPolicy entityPolicy)
                            value = MakeCollection(memberType, entityPolicy.ApplyOperation(member, e, (IEnumerable)value).Cast<object>());
                    }
                    else
                        value = matches.FirstOrDefault();
                    SetMember(e, member, value);
                }
            }
        }

        private static object[] KeyValues(object instance, List<MemberInfo> members)
        {
            var values = new object[members.Count];
            for (int i = 0; i < members.Count; i++)
            {
                values[i] = members[i] is PropertyInfo pi ? pi.GetValue(instance, null) : ((FieldInfo)members[i]).GetValue(instance);
                if (values[i] == null)
                    return null;
            }
            return values;
        }

        private static string KeyText(object[] values)
        {
            return string.Join("\u001f", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// An array, a List&lt;X&gt; for an interface or abstract type, else a new instance of the
        /// member's collection type filled with Add.
        /// </summary>
        private static object MakeCollection(Type collectionType, IEnumerable<object> items)
        {
            Type elementType = TypeHelper.GetElementType(collectionType);
            if (collectionType.IsArray)
            {
                object[] source = items.ToArray();
                Array array = Array.CreateInstance(elementType, source.Length);
                Array.Copy(source, array, source.Length);
                return array;
            }
            Type listType = collectionType.IsInterface || collectionType.IsAbstract || collectionType.GetConstructor(Type.EmptyTypes) == null
                ? typeof(List<>).MakeGenericType(elementType)
                : collectionType;
            object collection = Activator.CreateInstance(listType);
            MethodInfo add = listType.GetMethod("Add", new[] { elementType });
            foreach (object item in items)
                add.Invoke(collection, new[] { item });
            return collection;
        }

        private static void SetMember(object instance, MemberInfo member, object value)
        {
            if (member is PropertyInfo pi)
            {
                if (pi.CanWrite)
                    pi.SetValue(instance, value, null);
            }
            else if (member is FieldInfo fi)
                fi.SetValue(instance, value);
        }

        #endregion

        /// <summary>
        /// Runs commands on the provider's connection, inside its current transaction.
        /// </summary>
        public class Executor : QueryExecutor
        {
            private readonly DbEntityProvider provider;

            public Executor(DbEntityProvider provider)
            {
                this.provider = provider;
            }

            public override IEnumerable<T> Execute<T>(QueryCommand command, Func<IDataRecord, T> fnProjector, object[] paramValues)
            {
                // This stub reads every row into a list before returning. IQToolkit's executor
                // instead hands rows out as the reader advances.
                var result = new List<T>();
                using (DbCommand cmd = GetCommand(command, paramValues))
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(fnProjector(reader));
                }
                return result;
            }

            public override int ExecuteCommand(QueryCommand query, object[] paramValues)
            {
                using (DbCommand cmd = GetCommand(query, paramValues))
                    return cmd.ExecuteNonQuery();
            }

            public virtual DbCommand GetCommand(QueryCommand query, object[] paramValues)
            {
                DbCommand cmd = provider.Connection.CreateCommand();
                cmd.CommandText = query.CommandText;
                if (provider.Transaction != null)
                    cmd.Transaction = provider.Transaction;
                SetParameterValues(query, cmd, paramValues);
                return cmd;
            }

            protected virtual void SetParameterValues(QueryCommand query, DbCommand command, object[] paramValues)
            {
                for (int i = 0; i < query.Parameters.Count; i++)
                    AddParameter(command, query.Parameters[i], paramValues != null && i < paramValues.Length ? paramValues[i] : null);
            }

            protected virtual void AddParameter(DbCommand command, QueryParameter parameter, object value)
            {
                DbParameter p = command.CreateParameter();
                p.ParameterName = parameter.Name;
                QueryType queryType = parameter.QueryType ?? provider.Language.TypeSystem.GetColumnType(parameter.Type);
                if (queryType is DbQueryType dbQueryType)
                    p.DbType = dbQueryType.DbType;
                p.Value = value ?? DBNull.Value;
                command.Parameters.Add(p);
            }
        }
    }
}
