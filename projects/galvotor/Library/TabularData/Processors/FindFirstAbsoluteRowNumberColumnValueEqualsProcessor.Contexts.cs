/*
 * Row predicates for the search contexts of FindFirstAbsoluteRowNumberColumnValueEqualsProcessor.
 * Each context's Matches may check the row's position against
 * TabularDataContext.AbsoluteRowNumberStart, then compares one column with the second parameter
 * value. Both checks read the processor's state when they are called, so TabularDataContext and
 * the parameter values must be set before any row is matched.
 */
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.TabularData.Objects;
using System;

namespace galvotor.Library.TabularData.Processors
{
    /// <summary>
    /// The search predicates: a row matches when the value of column RowNumber equals the value
    /// parameter. Left searches all rows (start to end), Right the rows from the current one to
    /// the end, Swapped the rows from the start to the current one.
    /// </summary>
    public partial class FindFirstAbsoluteRowNumberColumnValueEqualsProcessor
    {
        /// <summary>
        /// Tells whether the row's value in the given column equals ParameterValues[1], leaving the
        /// type-aware comparison to CompareHelper.
        /// </summary>
        private bool ColumnValueEquals(TabularDataRow row, int column)
        {
            object columnValue = row.GetColumnValue(column);
            object value = this.ParameterValues[1];

            // When either side is null or both have the same runtime type, CompareHelper.AreEqual
            // decides.
            if (columnValue == null || value == null || columnValue.GetType() == value.GetType())
            {
                return CompareHelper.AreEqual(columnValue, value);
            }
            // Values of different types are compared as text, so an int 5 in the column matches a
            // string "5" parameter, since both give "5".
            return string.Equals(Convert.ToString(columnValue), Convert.ToString(value));
        }

        private bool IsAtOrAfterCurrent(TabularDataRow row)
        {
            // With a start of 10, row 12 passes and row 7 fails.
            return row.AbsoluteRowNumber >= this.TabularDataContext.AbsoluteRowNumberStart;
        }

        private bool IsAtOrBeforeCurrent(TabularDataRow row)
        {
            // A start of -1 lets every row pass; otherwise, with a start of 10, row 7 passes and
            // row 12 fails.
            return this.TabularDataContext.AbsoluteRowNumberStart == -1 || row.AbsoluteRowNumber <= this.TabularDataContext.AbsoluteRowNumberStart;
        }

        private sealed partial class FindFirstLeftContext
        {
            public bool Matches(TabularDataRow row) => Processor.ColumnValueEquals(row, RowNumber);
        }

        private sealed partial class FindFirstRightContext
        {
            public bool Matches(TabularDataRow row) => Processor.IsAtOrAfterCurrent(row) && Processor.ColumnValueEquals(row, RowNumber);
        }

        private sealed partial class FindFirstSwappedContext
        {
            public bool Matches(TabularDataRow row) => Processor.IsAtOrBeforeCurrent(row) && Processor.ColumnValueEquals(row, RowNumber);
        }

        private sealed partial class FindLastLeftContext
        {
            /// <summary>
            /// The FindLast predicates are the same as their FindFirst counterparts.
            /// </summary>
            public bool Matches(TabularDataRow row) => Processor.ColumnValueEquals(row, RowNumber);
        }

        private sealed partial class FindLastRightContext
        {
            public bool Matches(TabularDataRow row) => Processor.IsAtOrAfterCurrent(row) && Processor.ColumnValueEquals(row, RowNumber);
        }

        private sealed partial class FindLastSwappedContext
        {
            public bool Matches(TabularDataRow row) => Processor.IsAtOrBeforeCurrent(row) && Processor.ColumnValueEquals(row, RowNumber);
        }
    }
}
