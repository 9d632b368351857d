// Stand-in for DevExpress (XtraGrid view enums, options, event arguments and hit info), written from the project's callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode
    {
        Default,
        ShowAlways,
        Never
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    /// <summary>Asks for the value of an unbound column in one row (IsGetData); the handler sets Value.</summary>
    public class CustomColumnDataEventArgs : EventArgs
    {
        internal CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Row = row;
        }

        public GridColumn Column { get; }

        /// <summary>Index of the row in the data source (not its place in the sorted view).</summary>
        public int ListSourceRowIndex { get; }

        public object Row { get; }
        public bool IsGetData => true;
        public object Value { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>Lets the handler replace the text shown for a cell value.</summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        internal CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText)
        {
            Column = column;
            ListSourceRowIndex = listSourceRowIndex;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect
    }

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus
    }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);

    /// <summary>Lets the handler colour a whole row; raised for each painted cell before RowCellStyle.</summary>
    public class RowStyleEventArgs : EventArgs
    {
        internal RowStyleEventArgs(int rowHandle, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }

        /// <summary>True lets the row colour win over the colours of selected cells too.</summary>
        public bool HighPriority { get; set; }
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

    public class RowCellStyleEventArgs : EventArgs
    {
        internal RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    /// <summary>A mouse click on a data cell.</summary>
    public class RowCellClickEventArgs : MouseEventArgs
    {
        internal RowCellClickEventArgs(MouseEventArgs mouse, int rowHandle, GridColumn column)
            : base(mouse.Button, mouse.Clicks, mouse.X, mouse.Y, mouse.Delta)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    /// <summary>Base of the option groups: a change is applied to the grid at once.</summary>
    public abstract class ViewOptionsBase
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Changed?.Invoke();
        }
    }

    public class GridOptionsBehavior : ViewOptionsBase
    {
        private bool _autoPopulateColumns = true;
        private bool _editable = true;
        private bool _readOnly;

        /// <summary>True adds a column for each field of the rows that has none when the data source is set.</summary>
        public bool AutoPopulateColumns { get => _autoPopulateColumns; set => Set(ref _autoPopulateColumns, value); }

        public bool Editable { get => _editable; set => Set(ref _editable, value); }
        public bool ReadOnly { get => _readOnly; set => Set(ref _readOnly, value); }
    }

    public class GridOptionsCustomization : ViewOptionsBase
    {
        private bool _allowRowSizing;

        public bool AllowRowSizing { get => _allowRowSizing; set => Set(ref _allowRowSizing, value); }
    }

    public class GridOptionsFind : ViewOptionsBase
    {
        private bool _alwaysVisible;

        /// <summary>Shows the find box above the rows; only rows with a cell containing its text are shown.</summary>
        public bool AlwaysVisible { get => _alwaysVisible; set => Set(ref _alwaysVisible, value); }
    }

    public class GridOptionsSelection : ViewOptionsBase
    {
        private bool _multiSelect;
        private GridMultiSelectMode _multiSelectMode;
        private bool _enableAppearanceFocusedCell = true;
        private bool _enableAppearanceFocusedRow = true;
        private bool _useIndicatorForSelection = true;

        public bool MultiSelect { get => _multiSelect; set => Set(ref _multiSelect, value); }
        public GridMultiSelectMode MultiSelectMode { get => _multiSelectMode; set => Set(ref _multiSelectMode, value); }

        /// <summary>False paints the focused cell like the rest of its row.</summary>
        public bool EnableAppearanceFocusedCell { get => _enableAppearanceFocusedCell; set => Set(ref _enableAppearanceFocusedCell, value); }

        /// <summary>False paints the focused row like the other rows.</summary>
        public bool EnableAppearanceFocusedRow { get => _enableAppearanceFocusedRow; set => Set(ref _enableAppearanceFocusedRow, value); }

        /// <summary>True selects a row by a click on its indicator (row header).</summary>
        public bool UseIndicatorForSelection { get => _useIndicatorForSelection; set => Set(ref _useIndicatorForSelection, value); }
    }

    public class GridOptionsView : ViewOptionsBase
    {
        private bool _showIndicator = true;
        private bool _columnAutoWidth = true;

        /// <summary>The row indicator is the row-header strip at the left.</summary>
        public bool ShowIndicator { get => _showIndicator; set => Set(ref _showIndicator, value); }

        /// <summary>True stretches the columns over the grid's width.</summary>
        public bool ColumnAutoWidth { get => _columnAutoWidth; set => Set(ref _columnAutoWidth, value); }
    }

    public class GridViewAppearances
    {
        internal GridViewAppearances()
        {
        }

        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();

        /// <summary>Column header look; applied when the view is shown.</summary>
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    /// <summary>What lies at a point of the grid.</summary>
    public class GridHitInfo
    {
        internal GridHitInfo(bool inRowCell, int rowHandle, GridColumn column)
        {
            InRowCell = inRowCell;
            RowHandle = rowHandle;
            Column = column;
        }

        public bool InRowCell { get; }

        /// <summary>The row at the point; negative when there is none.</summary>
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    // The callers import this namespace but use nothing from it; the stand-in has no layout view.
    internal static class LayoutViewNamespace
    {
    }
}
