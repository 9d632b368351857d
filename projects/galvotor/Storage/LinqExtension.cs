/*
 * Adds ordering and filtering to LINQ queries whose element type is only settled at run time.
 * Orderings and filters arrive either as System.Linq.Dynamic.Core strings or as typed lambdas. The
 * element type T is replaced by the type the OrmTypeInfoContainer reports (ActualType, else
 * OriginalType). The matching generic Queryable or DynamicQueryableExtensions method is found by
 * reflection, cached in a static field, closed over that type with MakeGenericMethod and invoked.
 * The sub-select variants instead cast the sequence to the reported type, apply the typed
 * AddFilter overload found by reflection, and cast the result back to T so callers keep their
 * static type.
 */
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Generics;
using galvotor.Library.Orm.TypeInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Reflection;

namespace galvotor.Storage
{
    /// <summary>
    /// Each AddOrderBy, AddWhere and AddFilter method returns its input unchanged when there is
    /// nothing to apply, so calls can be chained with optional arguments.
    /// </summary>
    public static class LinqExtension
    {
        /// <summary>
        /// These hold open generic method definitions, filled on first read by the matching
        /// property below and closed per call with MakeGenericMethod.
        /// </summary>
        private static MethodInfo dynamicQueryableWhere;
        private static MethodInfo queryableWhere;
        private static MethodInfo dynamicQueryableOrderBy;
        private static MethodInfo castEnumerableMethod;
        private static MethodInfo castQueryableMethod;

        private static MethodInfo DynamicQueryableWhere
        {
            get
            {
                if (dynamicQueryableWhere == null)
                {
                    // Selects DynamicQueryableExtensions.Where(IQueryable<T>, string, params object[]) so it
                    // can be closed over a type known only at run time. A null result is searched
                    // for again on the next read.
                    dynamicQueryableWhere = typeof(DynamicQueryableExtensions).GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .Where(t => t.Name == "Where" && t.ReturnType.ContainsGenericParameters && 
                                    t.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>) &&
                                    t.GetGenericArguments().Length == 1 && t.GetParameters().Length == 3 && t.GetParameters()[1].ParameterType == typeof(string)
                        )
                        .FirstOrDefault();
                }
                return dynamicQueryableWhere;
            }
            // Assigning null resets the cache so the next read searches again.
            set => dynamicQueryableWhere = value;
        }
        private static MethodInfo QueryableWhere
        {
            get
            {
                if (queryableWhere == null)
                {
                    // Any public static generic Where with two parameters that returns
                    // IQueryable<T> passes this test, and the first one reflection lists is kept.
                    queryableWhere = typeof(System.Linq.Queryable).GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .Where(t => t.Name == "Where" && t.ReturnType.ContainsGenericParameters &&
                                    t.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>) &&
                                    t.GetGenericArguments().Length == 1 && t.GetParameters().Length == 2 
                        )
                        .FirstOrDefault();
                }
                return queryableWhere;
            }
            set => queryableWhere = value;
        }
        private static MethodInfo DynamicQueryableOrderBy
        {
            get
            {
                if (dynamicQueryableOrderBy == null)
                {
                    // DynamicQueryableExtensions.OrderBy(IQueryable<T>, string ordering, params object[]),
                    // which returns an IOrderedQueryable<T>.
                    dynamicQueryableOrderBy = typeof(DynamicQueryableExtensions).GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .Where(t => t.Name == "OrderBy" && t.ReturnType.ContainsGenericParameters && 
                                    t.ReturnType.GetGenericTypeDefinition() == typeof(IOrderedQueryable<>) &&
                                    t.GetGenericArguments().Length == 1 && t.GetParameters().Length == 3 && t.GetParameters()[1].ParameterType == typeof(string)
                        )
                        .FirstOrDefault();
                }
                return dynamicQueryableOrderBy;
            }
            set => dynamicQueryableOrderBy = value;
        }
        /// <summary>
        /// The expression is turned into a property path string by ReflectionHelper, and Dynamic
        /// LINQ parses that string as the ordering. A null expression or a blank path leaves the
        /// query as it was.
        /// </summary>
        public static IQueryable AddOrderBy<T>(this IQueryable query, OrmTypeInfoContainer ormTypeInfoContainer, Expression<Func<T, object>> expression)
        {
            if (expression != null)
            {
                var prop = ReflectionHelper.GetPropertyNameWithPath<T>(expression);
                if (!string.IsNullOrWhiteSpace(prop))
                {
                    var t = typeof(T);
                    // The generic argument must be the element type of query itself. If the
                    // container reports a different type, query has to be an IQueryable of that
                    // type, otherwise Invoke rejects the argument.
                    var info = ormTypeInfoContainer.TryGetAndRegisterOrmType(t);
                    if (info != null)
                    {
                        t = info.ActualType ?? info.OriginalType;
                    }
                    var q = query;
                    // Reflection does not expand params arrays, so the trailing object[] argument
                    // must be passed explicitly as an empty array.
                    q = (IQueryable)DynamicQueryableOrderBy.MakeGenericMethod(t).Invoke(null, new object[] { q, prop, new object[0] });
                    return q;
                }
            }
            return query;
        }
        public static IQueryable AddOrderByDesc<T>(this IQueryable query, OrmTypeInfoContainer ormTypeInfoContainer, Expression<Func<T, object>> expression)
        {
            if (expression != null)
            {
                var prop = ReflectionHelper.GetPropertyNameWithPath<T>(expression);
                if (!string.IsNullOrWhiteSpace(prop))
                {
                    // Dynamic LINQ ordering syntax reads a trailing "desc" as descending, so a
                    // path "Name" becomes "Name desc".
                    prop = prop + " desc";
                    var t = typeof(T);
                    var info = ormTypeInfoContainer.TryGetAndRegisterOrmType(t);
                    if (info != null)
                    {
                        t = info.ActualType ?? info.OriginalType;
                    }
                    var q = query;
                    q = (IQueryable)DynamicQueryableOrderBy.MakeGenericMethod(t).Invoke(null, new object[] { q, prop, new object[0] });
                    return q;
                }
            }
            return query;
        }

        /// <summary>
        /// Unlike the string-based methods, this takes a compiled-in predicate and calls
        /// Queryable.Where through reflection. When the element type is remapped, the lambda's
        /// parameter is retyped to match.
        /// </summary>
        public static IQueryable AddWhere<T>(this IQueryable query,
            OrmTypeInfoContainer ormTypeInfoContainer,
            Expression<Func<T, bool>> predicate)
        {
            if (predicate != null)
            {
                var t = typeof(T);
                var info = ormTypeInfoContainer.TryGetAndRegisterOrmType(t);

                // Held as object because it is either the original typed expression or an untyped
                // LambdaExpression produced by the conversion below.
                var expr = (object)predicate;

                if (info != null)
                {
                    // Rewriting is needed only when a distinct ActualType exists and the predicate
                    // was written against OriginalType.
                    if(info.ActualType != null && info.ActualType != info.OriginalType)
                    {
                        if (t == info.OriginalType)
                        {
                            // Example: with OriginalType Base and ActualType Derived, x => x.Id ==
                            // 5 with x : Base is rebuilt as a lambda over a Derived x with the
                            // same body, so Where<Derived> accepts it.
                            expr = ConvertToDerivedType(predicate, info.ActualType);
                        }
                    }
                    t = info.ActualType ?? info.OriginalType;
                }
                var q = query;
                q = (IQueryable)QueryableWhere.MakeGenericMethod(t).Invoke(null, new object[] { q, expr });
                return q;
            }
            return query;
        }
        /// <summary>
        /// Builds a new lambda with a parameter of newType, keeping the name, and replaces every
        /// use of the old parameter in the body. Expression.Lambda infers the delegate type
        /// Func&lt;newType, TResult&gt;, which is why the result is an untyped LambdaExpression.
        /// Member accesses on base members still bind, because a derived instance is assignable to
        /// the declaring type.
        /// </summary>
        private static LambdaExpression ConvertToDerivedType<T, TResult>(Expression<Func<T, TResult>> expression, Type newType)
        {
            // The new type must derive from or implement T, otherwise members in the body could
            // not bind to the new parameter.
            if (!typeof(T).IsAssignableFrom(newType))
            {
                throw new Exception(string.Format("'{0}' cannot convert to '{1}', because '{1}' does not implement '{0}'", typeof(T), newType));
            }
            var oldParam = expression.Parameters.Single();
            var newParam = Expression.Parameter(newType, oldParam.Name);
            var visitor = new ReplaceExpressionVisitor(oldParam, newParam);
            var body = visitor.Visit(expression.Body);
            return Expression.Lambda(body, newParam);
        }
        /// <summary>
        /// This is the compile-time counterpart of the overload above: both types are generic
        /// arguments, so it can return a strongly typed Expression&lt;Func&lt;T2, TResult&gt;&gt;.
        /// </summary>
        private static Expression<Func<T2, TResult>> ConvertToDerivedType<T1, T2, TResult>(Expression<Func<T1, TResult>> expression)
        {
            if (!typeof(T1).IsAssignableFrom(typeof(T2)))
            {
                throw new Exception(string.Format("'{0}' cannot convert to '{1}', because '{1}' does not implement '{0}'", typeof(T1), typeof(T2)));
            }
            var oldParam = expression.Parameters.Single();
            var newParam = Expression.Parameter(typeof(T2), oldParam.Name);
            var visitor = new ReplaceExpressionVisitor(oldParam, newParam);
            var body = visitor.Visit(expression.Body);
            return Expression.Lambda<Func<T2, TResult>>(body, newParam);
        }
        /// <summary>
        /// Swaps one expression node for another throughout a tree. Nodes are compared by
        /// reference, so only the exact parameter instance passed in is replaced, and other
        /// parameters of the same type and name stay untouched.
        /// </summary>
        private sealed class ReplaceExpressionVisitor : ExpressionVisitor
        {
            private Expression _oldValue;
            private Expression _newValue;
            public ReplaceExpressionVisitor(Expression oldValue, Expression newValue)
            {
                _oldValue = oldValue;
                _newValue = newValue;
            }
            public override Expression Visit(Expression node)
            {
                // The replacement is returned as is, without visiting it, and any other node is
                // rebuilt by the base visitor only where its children change.
                return node == _oldValue ? _newValue : base.Visit(node);
            }
        }
        /// <summary>
        /// Used when the caller holds only a non-generic IQueryable. The Dynamic LINQ filter, such
        /// as "Age &gt; 30", is parsed against the members of the resolved type.
        /// </summary>
        public static IQueryable AddFilter<T>(this IQueryable query, string filter, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                var t = typeof(T);
                var info = ormTypeInfoContainer.TryGetAndRegisterOrmType(t);
                if (info != null)
                {
                    t = info.ActualType ?? info.OriginalType;
                }
                var q = query;
                q = (IQueryable)DynamicQueryableWhere.MakeGenericMethod(t).Invoke(null, new object[] { q, filter, new object[0] });
                return q;
            }
            return query;
        }
        /// <summary>
        /// The element type is known statically here, so Dynamic LINQ's Where(string, params
        /// object[]) is called directly without reflection.
        /// </summary>
        public static IQueryable<T> AddFilter<T>(this IQueryable<T> query, string filter)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                var q = query.Where(filter);
                return q;
            }
            return query;
        }
        /// <summary>
        /// Parses the filter against the actual type when it differs from T, so the filter can name
        /// members that only the actual type declares. The result is cast back to T.
        /// </summary>
        public static IQueryable<T> AddFilterForSubSelect<T>(this IQueryable<T> query, string filter, OrmTypeInfoContainer ormTypeInfo)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                var q = query;
                if (ormTypeInfo != null)
                {
                    var t = typeof(T);
                    // A null or identical actual type means no remapping, and the filter is parsed
                    // against T.
                    var tActual = ormTypeInfo.GetActualType(t);

                    if (tActual == null || tActual == t)
                    {
                        q = query.Where(filter);
                    }
                    else
                    {
                        // This lookup selects the AddFilter<T>(IQueryable<T>, string) overload
                        // above. GetMethods() without flags lists only public methods, so that
                        // overload must stay public, and the search runs on every call instead of
                        // being cached.
                        var meth = typeof(LinqExtension).GetMethods().Where(m => m.Name == "AddFilter" && m.ReturnType.ContainsGenericParameters &&
                                    m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>) &&
                                    m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(string)
                        )
                        .FirstOrDefault().MakeGenericMethod(tActual);
                        // Each element must be an instance of the actual type, or Cast throws when
                        // the query is enumerated.
                        var actualTypeQuery = CastQueryableMethod.MakeGenericMethod(t, tActual).Invoke(null, new[] { q });
                        q = ((IQueryable)meth.Invoke(null, new object[] { actualTypeQuery, filter })).Cast<T>();
                    }
                }
                else
                {
                    q = query.Where(filter);
                }
                return q;
            }
            return query;
        }
        /// <summary>
        /// Each non-empty filter adds one more Where, so the list combines as a logical AND. Null
        /// or empty entries are skipped, and a list holding only empties returns the query with no
        /// filter added.
        /// </summary>
        public static IQueryable AddFilter<T>(this IQueryable query, List<string> filters, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (filters != null && filters.Any())
            {
                var q = query;
                var t = typeof(T);
                var info = ormTypeInfoContainer.TryGetAndRegisterOrmType(t);
                if (info != null)
                {
                    t = info.ActualType ?? info.OriginalType;
                }
                foreach (var filter in filters.Where(f => !string.IsNullOrEmpty(f)))
                {
                    q = (IQueryable)DynamicQueryableWhere.MakeGenericMethod(t).Invoke(null, new object[] { q, filter, new object[0] });
                }
                return q;
            }
            return query;
        }
        /// <summary>
        /// This is the typed list variant; like the one above it skips null or empty strings and
        /// chains one Where per remaining filter.
        /// </summary>
        public static IQueryable<T> AddFilter<T>(this IQueryable<T> query, List<string> filters)
        {
            if (filters != null)
            {
                var filt = filters.Where(t => !string.IsNullOrEmpty(t));
                if (filt.Any())
                {
                    var q = query;
                    foreach (var filter in filters.Where(t => !string.IsNullOrEmpty(t)))
                    {
                        q = q.Where(filter);
                    }
                    return q;
                }
            }
            return query;
        }
        /// <summary>
        /// This is the list form of AddFilterForSubSelect; when a distinct actual type exists, the
        /// whole list is delegated to the typed list overload after casting.
        /// </summary>
        public static IQueryable<T> AddFilterForSubSelect<T>(this IQueryable<T> query, List<string> filters, OrmTypeInfoContainer ormTypeInfo)
        {
            if (filters != null && filters.Any())
            {
                Type tActual = null; ;
                var t = typeof(T);
                var q = query;
                if (ormTypeInfo != null)
                {
                    tActual = ormTypeInfo.GetActualType(t);
                }
                if (tActual == null || tActual == t)
                {
                    foreach (var filt in filters)
                    {
                        if (!string.IsNullOrEmpty(filt))
                        {
                            q = q.Where(filt);
                        }
                    }
                }
                else
                {
                    // This lookup selects the AddFilter<T>(IQueryable<T>, List<string>) overload.
                    // The IQueryable<> return type excludes the IEnumerable list overload that has
                    // the same parameter shape.
                    var meth = typeof(LinqExtension).GetMethods().Where(m => m.Name == "AddFilter" && m.ReturnType.ContainsGenericParameters &&
                                m.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>) &&
                                m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(List<string>)
                    )
                    .FirstOrDefault().MakeGenericMethod(tActual);
                    var actualTypeQuery = CastQueryableMethod.MakeGenericMethod(t, tActual).Invoke(null, new[] { q });
                    q = ((IQueryable)meth.Invoke(null, new object[] { actualTypeQuery, filters })).Cast<T>();
                }
                return q;
            }
            return query;
        }
        /// <summary>
        /// AsQueryable wraps the sequence in an EnumerableQuery so Dynamic LINQ can parse the
        /// string; the filter then runs in memory when enumerated.
        /// </summary>
        public static IEnumerable<T> AddFilter<T>(this IEnumerable<T> query, string filter)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                return query.AsQueryable().Where(filter);
            }
            return query;
        }
        /// <summary>
        /// This is the in-memory counterpart of the IQueryable sub-select method, using
        /// CastEnumerable instead of CastQueryable.
        /// </summary>
        public static IEnumerable<T> AddFilterForSubSelect<T>(this IEnumerable<T> query, string filter, OrmTypeInfoContainer ormTypeInfo)
        {
            if (!string.IsNullOrEmpty(filter))
            {
                var t = typeof(T);
                Type tActual = null;
                var q = query;
                if (ormTypeInfo != null)
                {
                    tActual = ormTypeInfo.GetActualType(t);
                }
                if (tActual == null || tActual == t)
                {
                    q = query.AsQueryable().Where(filter);
                }
                else
                {
                    // The IEnumerable<> return type picks the AddFilter<T>(IEnumerable<T>, string)
                    // overload rather than the IQueryable one with the same parameter shape.
                    var meth = typeof(LinqExtension).GetMethods().Where(m => m.Name == "AddFilter" && m.ReturnType.ContainsGenericParameters &&
                                m.ReturnType.GetGenericTypeDefinition() == typeof(IEnumerable<>) &&
                                m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(string)
                    )
                    .FirstOrDefault().MakeGenericMethod(tActual);
                    // The casts are deferred like any LINQ Cast, so an element that is not of the
                    // actual type fails at enumeration, not here.
                    var actualTypeQuery = CastEnumerableMethod.MakeGenericMethod(t, tActual).Invoke(null, new[] { q });
                    q = ((System.Collections.IEnumerable)meth.Invoke(null, new object[] { actualTypeQuery, filter })).Cast<T>();
                }
                return q;
            }
            return query;
        }
        /// <summary>
        /// Each filter re-wraps the current sequence with AsQueryable and applies one more Where,
        /// so filters accumulate as an AND.
        /// </summary>
        public static IEnumerable<T> AddFilter<T>(this IEnumerable<T> query, List<string> filters)
        {
            if (filters != null && filters.Any())
            {
                var q = query;
                foreach (var filter in filters)
                {
                    if (!string.IsNullOrEmpty(filter))
                    {
                        q = q.AsQueryable().Where(filter);
                    }
                }
                return q;
            }
            return query;
        }
        public static IEnumerable<T> AddFilterForSubSelect<T>(this IEnumerable<T> query, List<string> filters, OrmTypeInfoContainer ormTypeInfo)
        {
            if (filters != null && filters.Any())
            {
                Type tActual = null;
                var t = typeof(T);
                var q = query;
                if (ormTypeInfo != null)
                {
                    tActual = ormTypeInfo.GetActualType(t);
                }
                if (tActual == null || tActual == t)
                {
                    foreach (var filt in filters)
                    {
                        if (!string.IsNullOrEmpty(filt))
                        {
                            q = q.AsQueryable().Where(filt);
                        }
                    }
                }
                else
                {
                    // This lookup selects the AddFilter<T>(IEnumerable<T>, List<string>) overload.
                    var meth = typeof(LinqExtension).GetMethods().Where(m => m.Name == "AddFilter" && m.ReturnType.ContainsGenericParameters &&
                                m.ReturnType.GetGenericTypeDefinition() == typeof(IEnumerable<>) &&
                                m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(List<string>)
                    )
                    .FirstOrDefault().MakeGenericMethod(tActual);
                    var actualTypeQuery = CastEnumerableMethod.MakeGenericMethod(t, tActual).Invoke(null, new[] { q });
                    q = ((System.Collections.IEnumerable)meth.Invoke(null, new object[] { actualTypeQuery, filters })).Cast<T>();
                }
                return q;
            }
            return query;
        }
        /// <summary>
        /// The FilterConfigItem overloads apply Value.DynamicLinqFormat when the item, its Value
        /// and the string are all present; otherwise the query is returned unchanged.
        /// </summary>
        public static IEnumerable<T> AddFilter<T>(this IEnumerable<T> query, FilterConfigItem filter)
        {
            if (filter != null && filter.Value != null && !string.IsNullOrEmpty(filter.Value.DynamicLinqFormat))
            {
                return query.AddFilter(filter.Value.DynamicLinqFormat);
            }
            return query;
        }
        /// <summary>
        /// T must be given explicitly here, since a non-generic IQueryable offers nothing to infer
        /// it from.
        /// </summary>
        public static IQueryable AddFilter<T>(this IQueryable query, FilterConfigItem filter, OrmTypeInfoContainer ormTypeInfoContainer)
        {
            if (filter != null && filter.Value != null && !string.IsNullOrEmpty(filter.Value.DynamicLinqFormat))
            {
                return query.AddFilter<T>(filter.Value.DynamicLinqFormat, ormTypeInfoContainer);
            }
            return query;
        }
        public static IQueryable<T> AddFilter<T>(this IQueryable<T> query, FilterConfigItem filter)
        {
            if (filter != null && filter.Value != null && !string.IsNullOrEmpty(filter.Value.DynamicLinqFormat))
            {
                return query.AddFilter(filter.Value.DynamicLinqFormat);
            }
            return query;
        }
        /// <summary>
        /// The constraint X : T limits the target to a subtype of the source type. This method and
        /// CastQueryable are public because CastEnumerableMethod and CastQueryableMethod find them
        /// with GetMethods(), which lists only public members.
        /// </summary>
        public static IEnumerable<X> CastEnumerable<T, X>(IEnumerable<T> query) where X : T
        {
            return query.Cast<X>();
        }
        public static IQueryable<X> CastQueryable<T, X>(IQueryable<T> query) where X : T
        {
            return query.Cast<X>();            
        }
        /// <summary>
        /// Caches the open CastEnumerable&lt;T, X&gt; definition. Callers close it over the source
        /// and actual types to convert a sequence whose types are known only at run time.
        /// </summary>
        private static MethodInfo CastEnumerableMethod
        {
            get
            {
                if (castEnumerableMethod == null)
                {
                    castEnumerableMethod = typeof(LinqExtension).GetMethods().Where(t => t.Name == "CastEnumerable" && t.ReturnType.ContainsGenericParameters &&
                                t.ReturnType.GetGenericTypeDefinition() == typeof(IEnumerable<>) &&
                                t.GetGenericArguments().Length == 2 && t.GetParameters().Length == 1
                    )
                    .FirstOrDefault();
                }
                return castEnumerableMethod;
            }
            set => castEnumerableMethod = value;
        }
        /// <summary>
        /// Caches the open CastQueryable&lt;T, X&gt; definition in the same way, and it is used by
        /// the IQueryable sub-select methods.
        /// </summary>
        private static MethodInfo CastQueryableMethod
        {
            get
            {
                if (castQueryableMethod == null)
                {
                    castQueryableMethod = typeof(LinqExtension).GetMethods().Where(t => t.Name == "CastQueryable" && t.ReturnType.ContainsGenericParameters &&
                                t.ReturnType.GetGenericTypeDefinition() == typeof(IQueryable<>) &&
                                t.GetGenericArguments().Length == 2 && t.GetParameters().Length == 1
                    )
                    .FirstOrDefault();
                }
                return castQueryableMethod;
            }
            set => castQueryableMethod = value;
        }
    }
}
