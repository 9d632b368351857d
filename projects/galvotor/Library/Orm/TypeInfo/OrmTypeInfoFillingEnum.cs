/*
 * Four named values, OrmType through ForeignKeys, numbered 0 to 3 by declaration order.
 */
namespace galvotor.Library.Orm.TypeInfo
{
    public enum OrmTypeInfoFillingEnum
    {
        OrmType,
        Fields,
        PrimaryKeys,
        ForeignKeys
    }
}
