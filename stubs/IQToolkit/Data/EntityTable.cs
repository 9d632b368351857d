// Stand-in for IQToolkit, written from the callers in this project (not the original library).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using IQToolkit.Data.Common;

namespace IQToolkit.Data
{
    /// <summary>
    /// A query over tables of one provider. Running it loads each table it names (see
    /// DbEntityProvider) and evaluates the rest with LINQ to objects.
    /// </summary>
    internal class Query<T> : IOrderedQueryable<T>
    {
        private readonly EntityQueryProvider provider;
        private readonly Expression expression;

        protected Query(EntityQueryProvider provider)
        {
            this.provider = provider;
            expression = Expression.Constant(this, typeof(IQueryable<T>));
        }

        public Query(EntityQueryProvider provider, Expression expression)
        {
            this.provider = provider;
            this.expression = expression;
        }

        public Expression Expression => expression;
        public Type ElementType => typeof(T);
        public IQueryProvider Provider => provider;

        public virtual IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)provider.Execute(expression)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Something whose rows a query reads.
    /// </summary>
    internal interface ILoadableTable
    {
        IQueryable Load();
    }

    /// <summary>
    /// The table of one mapping entity, seen as T. Reading materializes entity.EntityType; writes
    /// go to the provider's Insert/Update/Delete/StoreEntity.
    /// </summary>
    internal sealed class EntityTable<T> : Query<T>, IEntityTable<T>, ILoadableTable
    {
        private readonly DbEntityProvider provider;
        private readonly MappingEntity entity;

        public EntityTable(DbEntityProvider provider, MappingEntity entity)
            : base(new EntityQueryProvider())
        {
            this.provider = provider;
            this.entity = entity;
        }

        private List<T> LoadAll()
        {
            return provider.ReadEntities(entity, null, null, null).Cast<T>().ToList();
        }

        IQueryable ILoadableTable.Load()
        {
            return LoadAll().AsQueryable();
        }

        public override IEnumerator<T> GetEnumerator()
        {
            return LoadAll().GetEnumerator();
        }

        public T GetById(object id)
        {
            return (T)provider.ReadById(entity, id);
        }

        public int Insert(T instance) => provider.InsertEntity(instance);
        public int Update(T instance) => provider.UpdateEntity(instance);
        public int Delete(T instance) => provider.DeleteEntity(instance);
        public int InsertOrUpdate(T instance) => provider.StoreEntity(instance);

        object IEntityTable.GetById(object id) => GetById(id);
        int IEntityTable.Insert(object instance) => provider.InsertEntity(instance);
        int IEntityTable.Update(object instance) => provider.UpdateEntity(instance);
        int IEntityTable.Delete(object instance) => provider.DeleteEntity(instance);
        int IEntityTable.InsertOrUpdate(object instance) => provider.StoreEntity(instance);
    }

    /// <summary>
    /// Builds queries and runs them: every table in the expression is replaced by its loaded
    /// rows, and the result comes from LINQ to objects (EnumerableQuery).
    /// </summary>
    internal sealed class EntityQueryProvider : IQueryProvider
    {
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            return new Query<TElement>(this, expression);
        }

        public IQueryable CreateQuery(Expression expression)
        {
            Type elementType = TypeHelper.GetElementType(expression.Type);
            return (IQueryable)Activator.CreateInstance(typeof(Query<>).MakeGenericType(elementType), this, expression);
        }

        public TResult Execute<TResult>(Expression expression)
        {
            return (TResult)Execute(expression);
        }

        public object Execute(Expression expression)
        {
            Expression loaded = new TableLoader().Visit(expression);
            if (typeof(IQueryable).IsAssignableFrom(expression.Type))
            {
                Type elementType = TypeHelper.GetElementType(expression.Type);
                return Activator.CreateInstance(typeof(EnumerableQuery<>).MakeGenericType(elementType), loaded);
            }
            // SQL gives NULL for MAX, MIN and AVG over no rows, which the reader turns into the
            // default of a value type; LINQ to objects would throw on the empty sequence.
            if (IsAggregateOverNoRows(loaded))
            {
                return Activator.CreateInstance(expression.Type);
            }
            return ((IQueryProvider)new EnumerableQuery<object>(loaded)).Execute(loaded);
        }

        private static bool IsAggregateOverNoRows(Expression expression)
        {
            MethodCallExpression call = expression as MethodCallExpression;
            if (call == null || call.Method.DeclaringType != typeof(Queryable)
                || (call.Method.Name != "Max" && call.Method.Name != "Min" && call.Method.Name != "Average")
                || !call.Type.IsValueType || Nullable.GetUnderlyingType(call.Type) != null)
            {
                return false;
            }
            IEnumerable source = (IEnumerable)Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke();
            return !source.GetEnumerator().MoveNext();
        }

        private sealed class TableLoader : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                if (node.Value is ILoadableTable table)
                    return Expression.Constant(table.Load(), node.Type);
                return node;
            }
        }
    }
}
