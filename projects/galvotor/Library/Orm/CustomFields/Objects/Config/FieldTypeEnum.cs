/*
 * Enumerates scalar data types plus Unknown, which, as the first member, is the default value 0.
 */
using System;

namespace galvotor.Library.Orm.CustomFields.Objects.Config
{
    public enum FieldTypeEnum
    {
        Unknown,
        String,
        DateTime,
        Decimal,
        Int64,
        Boolean,
        Int16,
        Int32,
        Double,
        Byte,
        Guid
}
}
