/*
 * Describes one column by name, data type, ordinal and parent table or view; TechnicalName always
 * returns the same value as Name.
 */
using System;
using galvotor.Library.DataProviders;

namespace galvotor.Library.DataProviders.Xml.Generic
{
internal sealed class DataProviderColumn : IDataProviderColumn, IDataProviderObject
{
    public string Name { get; set; }

    public Type DataType { get; set; }

    public int Ordinal { get; set; }

    public IDataProviderTableOrView ParentColumnHolder { get; set; }

    public string TechnicalName => Name;
}
}
