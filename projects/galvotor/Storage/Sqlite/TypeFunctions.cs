/*
 * Yields a type and then each ancestor in order, lazily, stopping when BaseType is null, which for
 * a class comes after System.Object.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace galvotor.Storage.Sqlite
{
    public static class TypeFunctions
    {
        public static IEnumerable<Type> GetInheritanceHierarchy(this Type type)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                yield return current;
            }
        }
    }
}
