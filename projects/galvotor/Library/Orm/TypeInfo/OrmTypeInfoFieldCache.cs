/*
 * Mutable holder pairing one OrmTypeInfo with a list of OrmField; the list starts empty rather
 * than null, unless the setter replaces it.
 */
using System.Collections.Generic;

namespace galvotor.Library.Orm.TypeInfo
{
    public class OrmTypeInfoFieldCache
    {
        OrmTypeInfo _OrmTypeInfo;
        List<OrmField> _OrmFields = new List<OrmField>();

        public OrmTypeInfo OrmTypeInfo { get => _OrmTypeInfo; set => _OrmTypeInfo = value; }
        public List<OrmField> OrmFields { get => _OrmFields; set => _OrmFields = value; }
    }
}
