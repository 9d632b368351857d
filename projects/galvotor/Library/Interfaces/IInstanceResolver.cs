/*
 * A pluggable instance source; IResolver holds a list of them and adds more through
 * AddInstanceResolver.
 */
using System;
using galvotor.Library.Enums;

namespace galvotor.Library.Interfaces
{
    public interface IInstanceResolver
    {
        IResolver Resolver { get; set; }

        object GetInstance(string typeName, Type type, ResolverTypeEnum? resolverType, string resolverTypeContent);

        string GetTypeName<T>();
    }
}
