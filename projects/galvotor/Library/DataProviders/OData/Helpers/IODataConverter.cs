/*
 * Declares one conversion hook that turns a raw value into a requested CLR type.
 */
using System;

namespace galvotor.Library.DataProviders.OData.Helpers
{
    public interface IODataConverter
    {
        object ConvertValue(object value, Type targetType);
    }
}
