/*
 * Builds an expression that creates a new TDest and copies matching properties from a TSource,
 * then applies it to queryables or to in-memory sequences.
 */
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.Storage.Sqlite.SelfContained.Support
{
    public static class IteratorAndConversionHelper
    {
        public static Expression<Func<TSource, TDest>> GetConversionExpression<TSource, TDest>() where TDest : new()
        {
            var sourceProperties = typeof(TSource).GetProperties().Where(pe => pe.CanRead);
            // A destination property is filled only if it is writable and a readable source
            // property has the same name and exactly the same type. For example, an int Age on the
            // source does not fill a long Age on the destination, which keeps its default value.
            var destinationProperties = typeof(TDest).GetProperties().Where(pe => pe.CanWrite).Join(sourceProperties, left => new { Name = left.Name, PropertyType = left.PropertyType }, right => new { Name = right.Name, PropertyType = right.PropertyType }, (left, right) => new { DestinationProperty = left, SourceProperty = right });
            var parameter = Expression.Parameter(typeof(TSource));
            var assignments = destinationProperties.Select(pe => (MemberBinding)Expression.Bind(pe.DestinationProperty, Expression.Property(parameter, pe.SourceProperty)));
            return Expression.Lambda<Func<TSource, TDest>>(Expression.MemberInit(Expression.New(typeof(TDest)), assignments), parameter);
        }

        public static IQueryable<TDest> ProjectionMap<TSource, TDest>(IQueryable<TSource> sourceModel) where TDest : new()
        {
            var expression = GetConversionExpression<TSource, TDest>();
            // The expression tree is passed uncompiled, so a LINQ provider can translate the
            // projection itself.
            return sourceModel.Select(expression);
        }

        public static IEnumerable<TDest> ProjectionMapEnumerable<TSource, TDest>(IEnumerable<TSource> sourceModel) where TDest : new()
        {
            var expression = GetConversionExpression<TSource, TDest>();
            // Here the tree is compiled for in-memory use, and each call rebuilds and recompiles
            // it.
            return sourceModel.Select(expression.Compile());
        }
    }
}
