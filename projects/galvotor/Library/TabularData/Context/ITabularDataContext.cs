/*
 * State shared during tabular evaluation: the current row, the list of buffered rows, and the
 * absolute number of the start row.
 */
using galvotor.Library.TabularData.Objects;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Context
{
    public interface ITabularDataContext
    {
        TabularDataRow CurrentRow { get; set; }
        List<TabularDataRow> TabularDataRows { get; set; }
        int AbsoluteRowNumberStart { get; set; }
    }
}
