using System;

namespace galvotor.Library.Generics
{
    /// <summary>
    /// Helpers around generic types.
    /// </summary>
    public static class GenericsHelper
    {
        /// <summary>
        /// A value type T gives Nullable&lt;T&gt;; reference types and types that are already
        /// nullable are returned unchanged.
        /// </summary>
        public static Type GetNullableType(this Type type)
        {
            if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return typeof(Nullable<>).MakeGenericType(type);
            }
            return type;
        }
    }
}
