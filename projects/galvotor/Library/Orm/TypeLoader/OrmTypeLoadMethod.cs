/*
 * Internal enum of three load modes; Unknown, listed first, is the default 0.
 */
namespace galvotor.Library.Orm.TypeLoader
{
    enum OrmTypeLoadMethod
    {
        Unknown,
        FullyQualifiedTypeName,
        OrmTypeName
    }
}
