/*
 * Key info tied to one ORM type, set by the constructor but still replaceable through the OrmType
 * setter.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    public class PrimaryKeyInfo : KeyInfo
    {
        Type _OrmType;

        public PrimaryKeyInfo(Type ormType)
        {
            this.OrmType = ormType;
        }

        public Type OrmType { get => _OrmType; set => _OrmType = value; }
    }
}
