/*
 * Contract for a grid that applies standard visual options and raises an event when columns are
 * added.
 */
using System;
using DevExpress.XtraGrid.Columns;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public interface IDataGridView
    {
        void SetStandardVisualOptions();

        event EventHandler<DataGridColumnEventArgs> ColumnAdded;
    }
}
