using System;
using System.Linq.Expressions;

namespace galvotor.Library.Generics
{
    /// <summary>
    /// Builds compiled delegates from expression trees, avoiding reflection on each call.
    /// </summary>
    public static class ExpressionHelper
    {
        /// <summary>
        /// Returns a delegate that reads the public property or field propertyName from an
        /// instance of type; the instance is passed and the value returned as object.
        /// </summary>
        public static Func<object, object> GetValueOfPropertyLambda(Type type, string propertyName)
        {
            ParameterExpression instance = Expression.Parameter(typeof(object), "instance");
            Expression member = Expression.PropertyOrField(Expression.Convert(instance, type), propertyName);
            return Expression.Lambda<Func<object, object>>(Expression.Convert(member, typeof(object)), instance).Compile();
        }
    }
}
