/*
 * Calls SerializeType.Serialize for the given type, passing the container's GetActualType method
 * as a delegate, or null when no container is given.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.TypeHandling;
using galvotor.Library.TypeHandling.Classes;

namespace galvotor.Library.Orm.Serializers
{
    public static class TypeSerializer
    {
        public static Dictionary<Type, ClassContainer> Serialize(Type type, OrmTypeInfoContainer container = null)
        {
            return SerializeType.Serialize(type, container == null ? null : container.GetActualType);
        }
    }
}
