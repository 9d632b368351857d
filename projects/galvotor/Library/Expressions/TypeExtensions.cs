using System;

namespace galvotor.Library.Expressions
{
    /// <summary>
    /// Type helpers used when expressions are built.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// The value default(T) has for the type: a zeroed instance for value types, null for
        /// reference types and nullables.
        /// </summary>
        public static object GetDefaultValue(this Type type)
        {
            if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
