/*
 * Read-only view of a field paired with its root ORM type and a path string.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    public interface IRootedField
    {
        IField Field { get; }
        Type RootOrmType { get; }
        string Path { get; }
    }
}
