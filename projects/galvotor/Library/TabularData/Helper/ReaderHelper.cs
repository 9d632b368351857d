/*
 * Copies the record an IDataReader is on into a TabularDataRow, keyed by column ordinal and tagged
 * with the caller's row number; the reader is read but never advanced.
 */
using galvotor.Library.TabularData.Objects;
using System;
using System.Data;

namespace galvotor.Library.TabularData.Helper
{
    public static class ReaderHelper
    {
        /// <summary>
        /// The reader's current row as a TabularDataRow; DBNull becomes null.
        /// </summary>
        public static TabularDataRow ConvertToTabularDataRow(int absoluteRowNumber, IDataReader reader)
        {
            var row = new TabularDataRow { AbsoluteRowNumber = absoluteRowNumber };
            // Columns 0 to FieldCount-1 are each stored, so a reader with zero columns gives an
            // empty row.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object value = reader.GetValue(i);
                row.SetColumnValue(i, value == null || DBNull.Value.Equals(value) ? null : value);
            }
            return row;
        }
    }
}
