/*
 * Marker attribute with no members, usable on properties and fields.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SystemFieldAttribute : Attribute
    {
    }
}
