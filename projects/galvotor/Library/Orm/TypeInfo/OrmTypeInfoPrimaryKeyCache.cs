/*
 * Mutable holder pairing one OrmTypeInfo with its PrimaryKeyInfo; both stay null until set.
 */
namespace galvotor.Library.Orm.TypeInfo
{
    public class OrmTypeInfoPrimaryKeyCache
    {
        OrmTypeInfo _OrmTypeInfo;
        PrimaryKeyInfo _PrimaryKey;

        public OrmTypeInfo OrmTypeInfo { get => _OrmTypeInfo; set => _OrmTypeInfo = value; }
        public PrimaryKeyInfo PrimaryKey { get => _PrimaryKey; set => _PrimaryKey = value; }
    }
}
