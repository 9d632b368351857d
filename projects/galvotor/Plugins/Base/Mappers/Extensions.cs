using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace galvotor.Plugins.Base.Mappers
{
    /// <summary>
    /// Query expression helpers of the mappers: string filters (System.Linq.Dynamic syntax) added
    /// to a query expression of a storage.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Adds a Where per non-empty filter to the ordered query expression. The filters are parsed
        /// against the element type of the source query the ordered one was built on.
        /// </summary>
        public static Expression GetWhereExpression(List<string> filters, Expression orderedExpression, Expression sourceExpression)
        {
            Type elementType = GetElementType(sourceExpression.Type);
            Expression result = orderedExpression;
            foreach (var filter in (filters ?? new List<string>()).Where(f => !string.IsNullOrEmpty(f)))
            {
                LambdaExpression predicate = DynamicExpressionParser.ParseLambda(elementType, typeof(bool), filter);
                result = Expression.Call(typeof(Queryable), "Where", new[] { elementType }, result, Expression.Quote(predicate));
            }
            return result;
        }

        /// <summary>
        /// T of an IQueryable&lt;T&gt; (or of a type implementing it).
        /// </summary>
        internal static Type GetElementType(Type queryType)
        {
            Type queryable = queryType.IsGenericType && queryType.GetGenericTypeDefinition() == typeof(IQueryable<>)
                ? queryType
                : queryType.GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IQueryable<>));
            return queryable.GetGenericArguments()[0];
        }
    }
}
