using galvotor.Library.Orm.TypeInfo;
using System;

namespace galvotor.Library.Mapping
{
    /// <summary>
    /// A property path of an ORM (contract database) type; RootedField is the ORM field the path
    /// ends in.
    /// </summary>
    public class OrmTypeInfoMappingObject : ObjectMappingObject
    {
        public OrmTypeInfoMappingObject()
        {
        }

        public Type OrmTypeInfoType { get; set; }

        public IField RootedField { get; set; }
    }
}
