/*
 * Empty attribute; with no AttributeUsage it may go on any target, once.
 */
using System;

namespace galvotor.Library.Orm.TypeInfo.TagTypes
{
    public class TagIsInternalSystemFieldAttribute : Attribute
    {
    }
}
