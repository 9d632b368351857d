/*
 * Maps a type to its extended type; ITypeProvider inherits this.
 */
using System;

namespace galvotor.Library.Reflection
{
    public interface IExtendedTypeProvider
    {
        Type GetExtendedType(Type type);
    }
}
