using System;
using System.Linq.Expressions;

namespace galvotor.Library.Generics
{
    /// <summary>
    /// Short form for property names in code: P.Get(() => item.Name) gives "Name".
    /// </summary>
    public static class P
    {
        public static string Get<T>(Expression<Func<T>> expression)
        {
            return ReflectionHelper.PropertyNameFromExpr(expression);
        }
    }
}
