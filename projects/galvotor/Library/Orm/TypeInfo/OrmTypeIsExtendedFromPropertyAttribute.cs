/*
 * Marker attribute with no members, allowed once per property.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class OrmTypeIsExtendedFromPropertyAttribute : Attribute
    {
    }
}
