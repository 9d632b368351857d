/*
 * Builds the table's columns lazily from the source file's query fields, in query order, naming
 * each by its alias and mapping its field type to a CLR type; ordinals start at 0.
 */
using System.Collections;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Btrieve
{
    public partial class BtrieveDataProviderTable : IDataProviderTable, IDataProviderTableOrView, IDataProviderObject
    {
        IEnumerable<IDataProviderColumn> GetColumns()
        {
            // Checked when enumeration starts, not when GetColumns is called; an unavailable table
            // yields no columns.
            if (IsUnavailable)
                yield break;

            BtrieveDataProviderColumn column;
            int ordinal = 0;

            foreach (Helpers.BtrieveQueryField query_column in SourceFile.Query.QueryFields)
            {
                column = new BtrieveDataProviderColumn();
                column.Name = query_column.ColumnName;
                column.DataType = Btrieve.Objects.DataTypeConversionHelper.GetSystemTypeFromType(query_column.FieldType);
                column.ParentColumnHolder = this;
                column.Ordinal = ordinal++;
                yield return column;
            }
        }
    }
}
