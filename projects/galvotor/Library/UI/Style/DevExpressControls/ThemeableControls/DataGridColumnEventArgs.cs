/*
 * Carries one grid column to an event handler; the column is fixed at construction.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public class DataGridColumnEventArgs : EventArgs
    {
        public DataGridColumnEventArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; }
    }
}
