using System;

namespace galvotor.Library.TypeHandling
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// A database null (DBNull) read as null; any other value is returned as it is.
        /// </summary>
        public static object Nz(this object value)
        {
            return value is DBNull ? null : value;
        }
    }
}
