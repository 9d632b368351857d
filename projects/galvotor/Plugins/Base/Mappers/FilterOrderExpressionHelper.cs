using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.ConfigItems.Config.ConfigItems;
using galvotor.Library.Mapping;
using IQToolkit.Data;

namespace galvotor.Plugins.Base.Mappers
{
    /// <summary>
    /// Builds the where and order parts of a mapper's storage query from filter config items and
    /// from the code-mapping processors of a mapping container.
    /// </summary>
    public static class FilterOrderExpressionHelper
    {
        /// <summary>
        /// Adds a Where per filter that has a Dynamic LINQ text. The properties a filter reads are
        /// included in the policy, so the related entities it filters on are loaded.
        /// </summary>
        public static Expression GetWhereExpression(Expression orderedExpression, List<FilterConfigItem> filters, EntityPolicy policy)
        {
            Type elementType = Extensions.GetElementType(orderedExpression.Type);
            Expression result = orderedExpression;
            foreach (var filter in (filters ?? new List<FilterConfigItem>()).Where(f => f?.Value != null && !string.IsNullOrEmpty(f.Value.DynamicLinqFormat)))
            {
                IncludeRelations(policy, filter.PropertiesList);
                LambdaExpression predicate = DynamicExpressionParser.ParseLambda(elementType, typeof(bool), filter.Value.DynamicLinqFormat);
                result = Expression.Call(typeof(Queryable), "Where", new[] { elementType }, result, Expression.Quote(predicate));
            }
            return result;
        }

        /// <summary>
        /// Orders the query further by the property paths that the processors read from the record
        /// (after an existing order), so records with the same codes come one after another.
        /// </summary>
        public static Expression GetOrderExpression(Expression query, List<ProcessorMappingObject> processors, EntityPolicy policy)
        {
            Type elementType = Extensions.GetElementType(query.Type);
            Expression result = query;
            var paths = (processors ?? new List<ProcessorMappingObject>())
                .SelectMany(p => p.Parameters.Where(x => x?.MappingObject != null).SelectMany(x => x.MappingObject.GetAllMappingObjects()))
                .OfType<ObjectMappingObject>()
                .Where(o => o.PropertiesList != null && o.PropertiesList.Count > 0 && o.PropertiesList[0].DeclaringType.IsAssignableFrom(elementType))
                .Select(o => o.PropertiesList)
                .ToList();

            foreach (var path in paths)
            {
                IncludeRelations(policy, path);
                ParameterExpression record = Expression.Parameter(elementType, "record");
                LambdaExpression key = Expression.Lambda(GetNullSafePath(record, path), record);
                string method = typeof(IOrderedQueryable).IsAssignableFrom(result.Type) ? "ThenBy" : "OrderBy";
                result = Expression.Call(typeof(Queryable), method, new[] { elementType, key.ReturnType }, result, Expression.Quote(key));
            }
            return result;
        }

        /// <summary>
        /// record.P1.P2...Pn, giving the default of Pn's type when an object on the way is null.
        /// </summary>
        static Expression GetNullSafePath(Expression record, List<PropertyInfo> path)
        {
            Type resultType = path[path.Count - 1].PropertyType;
            Expression value = record;
            var nullChecks = new List<Expression>();
            foreach (var property in path)
            {
                if (value != record && !value.Type.IsValueType)
                {
                    nullChecks.Add(Expression.Equal(value, Expression.Constant(null, value.Type)));
                }
                value = Expression.Property(Expression.Convert(value, property.DeclaringType), property);
            }
            foreach (var check in Enumerable.Reverse(nullChecks))
            {
                value = Expression.Condition(check, Expression.Default(resultType), value);
            }
            return value;
        }

        static void IncludeRelations(EntityPolicy policy, List<PropertyInfo> path)
        {
            if (policy == null || path == null)
            {
                return;
            }
            // Every property but the last leads to a related entity.
            foreach (var property in path.Take(path.Count - 1).Where(p => !policy.IsIncluded(p)))
            {
                policy.Include(property);
            }
        }
    }
}
