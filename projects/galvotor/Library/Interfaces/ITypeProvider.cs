/*
 * Maps types to string keys and back, resolves a type to its actual or original type, creates
 * instances, and inherits GetExtendedType.
 */
using System;
using galvotor.Library.Reflection;

namespace galvotor.Library.Interfaces
{
    public interface ITypeProvider : IExtendedTypeProvider
    {
        string GetKeyFromType(Type type);

        Type GetTypeFromKey(string typeKey);

        object CreateActualTypeInstance(Type type);

        T CreateActualTypeInstance<T>();

        Type GetActualType(Type type);

        Type GetActualType<T>();

        Type GetOriginalType(Type type);
    }
}
