using System.Collections.Generic;

namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// One row read from a table: its column values by ordinal and its number in the whole
    /// stream of rows.
    /// </summary>
    public class TabularDataRow
    {
        private readonly List<object> columnValues = new List<object>();

        public TabularDataRow()
        {
        }

        public int AbsoluteRowNumber { get; set; }

        public int ColumnCount => columnValues.Count;

        /// <summary>
        /// Null for a column past the last one set.
        /// </summary>
        public object GetColumnValue(int ordinal)
        {
            return ordinal >= 0 && ordinal < columnValues.Count ? columnValues[ordinal] : null;
        }

        /// <summary>
        /// Columns before the ordinal that were not set hold null.
        /// </summary>
        public void SetColumnValue(int ordinal, object value)
        {
            while (columnValues.Count <= ordinal)
            {
                columnValues.Add(null);
            }
            columnValues[ordinal] = value;
        }
    }
}
