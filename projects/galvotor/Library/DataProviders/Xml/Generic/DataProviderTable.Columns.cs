/*
 * Builds the table's columns lazily from the field definitions of the first sample that a new
 * SampleProvider returns for a null connection object. Each column gets the field's alias as its
 * name, the converter's type as its data type, this table as its parent, and a zero-based ordinal
 * in field order.
 */
using System.Collections.Generic;
using galvotor.Library.DataProviders;
using galvotor.Library.DataReaders.Xml.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic
{
internal sealed partial class DataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
{
    public IEnumerable<IDataProviderColumn> GetColumns()
    {
        SampleProvider provider = new SampleProvider();
        int ordinal = 0;
        foreach (XmlFieldDefinition field in provider.GetSamples(null)[0].XmlFileDefinition.Fields)
        {
            DataProviderColumn column = new DataProviderColumn();
            column.Name = field.ColumnAlias;
            column.DataType = field.XmlValueConverter.Type;
            column.ParentColumnHolder = this;
            column.Ordinal = ordinal;
            ordinal++;
            yield return column;
        }
    }
}
}
