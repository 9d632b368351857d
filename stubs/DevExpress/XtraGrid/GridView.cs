// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridView, shown through a WinForms DataGridView), written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// The rows and columns of a GridControl. A row handle is the row's place in the shown (found and sorted)
    /// rows, 0 at the top; a list source index is its place in the data source. Handles below 0 are no rows.
    /// </summary>
    public class GridView : Component
    {
        internal const int InvalidRowHandle = int.MinValue;

        private GridControl _gridControl;
        private DataGridView _grid;
        private object _dataSource;
        private IList _list = new object[0];
        private IBindingList _observedList;
        private PropertyDescriptorCollection _properties = PropertyDescriptorCollection.Empty;
        private List<int> _rows = new List<int>();
        private string _findText = string.Empty;
        private int _rowHeight = -1;
        private bool _rebuildingColumns;
        private int _selectionUpdates;
        private List<object> _selectionBefore;

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsBehavior.Changed = ApplyOptions;
            OptionsCustomization.Changed = ApplyOptions;
            OptionsFind.Changed = ApplyOptions;
            OptionsSelection.Changed = ApplyOptions;
            OptionsView.Changed = ColumnsChanged;
        }

        #region Events

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event RowCellClickEventHandler RowCellClick;
        public event EventHandler SelectionChanged;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;

        /// <summary>Raised when the set of shown rows is filtered anew (the find text changed).</summary>
        public event EventHandler ColumnFilterChanged;

        /// <summary>Raised when the grid is scrolled sideways; the sender is the view.</summary>
        public event EventHandler LeftCoordChanged;

        #endregion

        #region Properties

        public GridControl GridControl => _gridControl;
        public GridColumnCollection Columns { get; }
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFind OptionsFind { get; } = new GridOptionsFind();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;

        /// <summary>The rows' source, as set on the GridControl.</summary>
        public object DataSource => _dataSource;

        /// <summary>Number of shown rows.</summary>
        public int RowCount => _rows.Count;

        /// <summary>Height of the rows in pixels.</summary>
        public int RowHeight
        {
            // Once the view is attached, this reads the DataGridView's row template height, so it
            // gives the actual height rather than the set value. DevExpress returns the set value,
            // which is -1 by default and means the height is worked out automatically.
            get => _grid?.RowTemplate.Height ?? _rowHeight;
            set
            {
                _rowHeight = value;
                if (_grid == null || value <= 0) return;
                _grid.RowTemplate.Height = value;
                _grid.RowCount = 0;
                RefreshData();
            }
        }

        /// <summary>Sideways scroll offset in pixels.</summary>
        public int LeftCoord
        {
            get => _grid?.HorizontalScrollingOffset ?? 0;
            set
            {
                if (_grid != null && _grid.HorizontalScrollingOffset != value) _grid.HorizontalScrollingOffset = Math.Max(0, value);
            }
        }

        public int FocusedRowHandle
        {
            get => _grid?.CurrentCell != null ? _grid.CurrentCell.RowIndex : InvalidRowHandle;
            set
            {
                if (_grid == null || !IsDataRow(value) || _grid.Columns.Count == 0) return;
                var columnIndex = _grid.CurrentCell?.ColumnIndex ?? FirstDisplayedColumnIndex();
                _grid.CurrentCell = _grid[columnIndex, value];
            }
        }

        public GridColumn FocusedColumn
        {
            get => _grid?.CurrentCell == null ? null : _grid.Columns[_grid.CurrentCell.ColumnIndex].Tag as GridColumn;
            set
            {
                if (_grid == null || value == null) return;
                var gridColumn = _grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == value);
                if (gridColumn == null) return;
                var row = _grid.CurrentCell?.RowIndex ?? (RowCount > 0 ? 0 : -1);
                if (row >= 0) _grid.CurrentCell = _grid[gridColumn.Index, row];
            }
        }

        #endregion

        #region Rows

        public object GetRow(int rowHandle)
        {
            return IsDataRow(rowHandle) ? _list[_rows[rowHandle]] : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return IsDataRow(rowHandle) && column != null ? GetValue(_rows[rowHandle], column) : null;
        }

        /// <summary>The handle of the row at a list source index.</summary>
        public int GetRowHandle(int listSourceRowIndex)
        {
            var handle = _rows.IndexOf(listSourceRowIndex);
            return handle >= 0 ? handle : InvalidRowHandle;
        }

        /// <summary>The handle of the shown row with this object (a negative handle when it is not shown).</summary>
        public int FindRow(object row)
        {
            if (row == null) return InvalidRowHandle;
            for (var handle = 0; handle < _rows.Count; handle++)
                if (Equals(_list[_rows[handle]], row))
                    return handle;
            return InvalidRowHandle;
        }

        public int GetVisibleRowHandle(int rowVisibleIndex)
        {
            return IsDataRow(rowVisibleIndex) ? rowVisibleIndex : InvalidRowHandle;
        }

        public bool IsDataRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < _rows.Count;
        }

        /// <summary>Handles of the selected rows, top to bottom.</summary>
        public int[] GetSelectedRows()
        {
            if (_grid == null) return new int[0];
            var rows = _grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Concat(_grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex));
            return rows.Where(IsDataRow).Distinct().OrderBy(r => r).ToArray();
        }

        public void ClearSelection()
        {
            _grid?.ClearSelection();
        }

        /// <summary>Removes the row from the data source.</summary>
        public void DeleteRow(int rowHandle)
        {
            if (!IsDataRow(rowHandle)) return;
            var row = _list[_rows[rowHandle]];
            if (row is DataRowView dataRowView) dataRowView.Delete();
            else _list.RemoveAt(_rows[rowHandle]);
            RefreshData();
        }

        #endregion

        #region Layout

        /// <summary>Repaints all rows.</summary>
        public void InvalidateRows()
        {
            _grid?.Invalidate();
        }

        /// <summary>Reads the rows and columns anew and repaints.</summary>
        public void LayoutChanged()
        {
            ColumnsChanged();
            RefreshData();
        }

        /// <summary>Sizes the shown columns to their contents.</summary>
        public void BestFitColumns()
        {
            if (_grid == null) return;
            foreach (DataGridViewColumn gridColumn in _grid.Columns)
            {
                var width = PreferredWidth((GridColumn)gridColumn.Tag);
                // Stretched columns (ColumnAutoWidth) share the width in proportion to their contents.
                if (gridColumn.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) gridColumn.FillWeight = Math.Max(1, width);
                else gridColumn.Width = width;
                ((GridColumn)gridColumn.Tag).SetWidthFromGrid(width);
            }
        }

        /// <summary>Width of the widest of the header and the shown texts (or images) of the column.</summary>
        private int PreferredWidth(GridColumn column)
        {
            var width = TextRenderer.MeasureText(column.Caption ?? string.Empty, _grid.ColumnHeadersDefaultCellStyle.Font ?? _grid.Font).Width + 24;
            foreach (var row in _rows)
            {
                var value = GetValue(row, column);
                var cellWidth = value is Image image ? image.Width : TextRenderer.MeasureText(GetDisplayText(row, column) ?? string.Empty, _grid.Font).Width;
                width = Math.Max(width, cellWidth + 8);
            }

            return width;
        }

        /// <summary>What lies at a point in the grid's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            if (_grid == null) return new GridHitInfo(false, InvalidRowHandle, null);
            var hit = _grid.HitTest(point.X, point.Y);
            var column = hit.ColumnIndex >= 0 ? _grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            var rowHandle = hit.RowIndex >= 0 ? hit.RowIndex : InvalidRowHandle;
            return new GridHitInfo(hit.Type == DataGridViewHitTestType.Cell, rowHandle, column);
        }

        #endregion

        #region Export

        /// <summary>Writes the shown rows and columns, as shown, to a comma-separated file with a header line.</summary>
        public void ExportToCsv(string filePath)
        {
            var columns = ShownColumns();
            TableExport.WriteCsv(filePath, columns.Select(c => c.Caption), ShownRows().Select(r => columns.Select(c => GetDisplayText(r, c))));
        }

        /// <summary>Writes the shown rows and columns to an Excel workbook; numbers and dates keep their type.</summary>
        public void ExportToXlsx(string filePath)
        {
            var columns = ShownColumns();
            TableExport.WriteXlsx(filePath, columns.Select(c => c.Caption),
                ShownRows().Select(r => columns.Select(c => TableExport.CellValue(GetValue(r, c), GetDisplayText(r, c)))), null);
        }

        private List<GridColumn> ShownColumns()
        {
            return Columns.VisibleOrder.OrderBy(c => c.Fixed == FixedStyle.Left ? 0 : 1).ToList();
        }

        private IEnumerable<int> ShownRows()
        {
            return _rows.ToList();
        }

        #endregion

        #region Data

        internal void SetDataSource(object dataSource)
        {
            // The selected rows are taken from the rows shown so far, before the new list replaces them.
            BeginSelectionUpdate();
            if (_observedList != null) _observedList.ListChanged -= ObservedListChanged;
            _observedList = null;
            _dataSource = dataSource;

            IList list;
            if (dataSource is IListSource listSource) list = listSource.GetList();
            else if (dataSource is IList l) list = l;
            else if (dataSource is IEnumerable enumerable) list = enumerable.Cast<object>().ToList();
            else list = new object[0];
            _list = list;

            _properties = list is ITypedList typedList
                ? typedList.GetItemProperties(null)
                : ItemType(dataSource, list) is Type itemType
                    ? TypeDescriptor.GetProperties(itemType)
                    : PropertyDescriptorCollection.Empty;

            _observedList = list as IBindingList;
            if (_observedList != null) _observedList.ListChanged += ObservedListChanged;

            if (OptionsBehavior.AutoPopulateColumns) PopulateColumns();
            ColumnsChanged();
            RefreshData();
            EndSelectionUpdate();
        }

        private static Type ItemType(object dataSource, IList list)
        {
            foreach (var source in new[] { dataSource, list })
            {
                var enumerableType = source?.GetType().GetInterfaces().Concat(new[] { source.GetType() })
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                if (enumerableType != null && enumerableType.GetGenericArguments()[0] != typeof(object)) return enumerableType.GetGenericArguments()[0];
            }

            return list.Count > 0 && list[0] != null ? list[0].GetType() : null;
        }

        /// <summary>Adds a shown column for each field of the rows that has no column yet.</summary>
        private void PopulateColumns()
        {
            // A column is added for each field that lacks one, even when the view already has
            // columns. DevExpress creates columns automatically only when the view has none.
            foreach (PropertyDescriptor property in _properties)
                if (Columns[property.Name] == null)
                    Columns.AddVisible(property.Name);
        }

        private void ObservedListChanged(object sender, ListChangedEventArgs e)
        {
            if (_grid != null && _grid.InvokeRequired) _grid.BeginInvoke(new MethodInvoker(RefreshData));
            else RefreshData();
        }

        /// <summary>Reads the rows from the data source, keeps those that contain the find text and sorts them.</summary>
        internal void RefreshData()
        {
            IEnumerable<int> rows = Enumerable.Range(0, _list.Count);
            if (_findText.Length > 0)
            {
                var comparison = ServerModeCore.DefaultForceCaseInsensitiveForAnySource ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                var shown = ShownColumns();
                rows = rows.Where(r => shown.Any(c => (GetDisplayText(r, c) ?? string.Empty).IndexOf(_findText, comparison) >= 0)).ToList();
            }

            var sortColumns = Columns.Where(c => c.SortIndex >= 0).OrderBy(c => c.SortIndex).ToList();
            if (sortColumns.Count > 0) rows = rows.OrderBy(r => r, new RowComparer(this, sortColumns));
            _rows = rows.ToList();

            if (_grid == null) return;
            BeginSelectionUpdate();
            try
            {
                // A DataGridView without columns holds no rows.
                var rowCount = _grid.Columns.Count == 0 ? 0 : _rows.Count;
                if (_grid.RowCount != rowCount) _grid.RowCount = rowCount;
                foreach (DataGridViewColumn gridColumn in _grid.Columns)
                {
                    var column = (GridColumn)gridColumn.Tag;
                    if (gridColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
                        gridColumn.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending
                            : column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : SortOrder.None;
                }

                _grid.Invalidate();
            }
            finally
            {
                EndSelectionUpdate();
            }
        }

        /// <summary>
        /// The DataGridView selects rows by their place; while the rows or columns are rebuilt the selected row objects
        /// are kept and selected again afterwards, and SelectionChanged is raised once if they changed.
        /// </summary>
        private void BeginSelectionUpdate()
        {
            if (_selectionUpdates++ == 0) _selectionBefore = GetSelectedRows().Select(GetRow).ToList();
        }

        private void EndSelectionUpdate()
        {
            if (_selectionUpdates > 1 || _grid == null)
            {
                _selectionUpdates--;
                return;
            }

            List<object> after;
            try
            {
                _grid.ClearSelection();
                foreach (var handle in _selectionBefore.Select(FindRow).Where(h => IsDataRow(h) && h < _grid.RowCount))
                foreach (DataGridViewCell cell in _grid.Rows[handle].Cells)
                    cell.Selected = true;
                after = GetSelectedRows().Select(GetRow).ToList();
            }
            finally
            {
                _selectionUpdates--;
            }

            if (!new HashSet<object>(after).SetEquals(_selectionBefore)) SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void SetFindText(string text)
        {
            _findText = text ?? string.Empty;
            RefreshData();
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }

        private object GetValue(int listSourceIndex, GridColumn column)
        {
            var row = _list[listSourceIndex];
            if (column.UnboundType != UnboundColumnType.Bound)
            {
                var args = new CustomColumnDataEventArgs(column, listSourceIndex, row);
                CustomUnboundColumnData?.Invoke(this, args);
                return args.Value;
            }

            var property = _properties.Find(column.FieldName, false);
            return property == null || row == null ? null : property.GetValue(row);
        }

        private string GetDisplayText(int listSourceIndex, GridColumn column)
        {
            var value = GetValue(listSourceIndex, column);
            var args = new CustomColumnDisplayTextEventArgs(column, listSourceIndex, value, value is Image ? string.Empty : column.DisplayFormat.Format(value));
            CustomColumnDisplayText?.Invoke(this, args);
            return args.DisplayText;
        }

        private sealed class RowComparer : IComparer<int>
        {
            private readonly GridView _view;
            private readonly List<GridColumn> _columns;

            public RowComparer(GridView view, List<GridColumn> columns)
            {
                _view = view;
                _columns = columns;
            }

            public int Compare(int x, int y)
            {
                foreach (var column in _columns)
                {
                    var result = CompareValues(_view.GetValue(x, column), _view.GetValue(y, column));
                    if (result != 0) return column.SortOrder == ColumnSortOrder.Descending ? -result : result;
                }

                return x.CompareTo(y);
            }

            private static int CompareValues(object a, object b)
            {
                if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
                if (b == null || b is DBNull) return 1;
                if (a is string sa && b is string sb) return string.Compare(sa, sb, StringComparison.CurrentCultureIgnoreCase);
                if (a.GetType() == b.GetType() && a is IComparable comparable) return comparable.CompareTo(b);
                return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
            }
        }

        #endregion

        #region Grid

        internal void Attach(GridControl gridControl, DataGridView grid)
        {
            _gridControl = gridControl;
            _grid = grid;
            grid.CellValueNeeded += GridCellValueNeeded;
            grid.CellValuePushed += GridCellValuePushed;
            grid.CellFormatting += GridCellFormatting;
            grid.CellMouseClick += GridCellMouseClick;
            grid.ColumnHeaderMouseClick += GridColumnHeaderMouseClick;
            grid.ColumnWidthChanged += GridColumnWidthChanged;
            grid.SelectionChanged += GridSelectionChanged;
            grid.Scroll += GridScroll;
            grid.Click += GridClick;
            grid.DoubleClick += GridDoubleClick;
            grid.KeyDown += GridKeyDown;
            if (_rowHeight > 0) grid.RowTemplate.Height = _rowHeight;
            grid.RowCount = 0;
            ColumnsChanged();
            SetDataSource(gridControl.DataSource);
        }

        internal void Detach()
        {
            if (_grid == null) return;
            _grid.CellValueNeeded -= GridCellValueNeeded;
            _grid.CellValuePushed -= GridCellValuePushed;
            _grid.CellFormatting -= GridCellFormatting;
            _grid.CellMouseClick -= GridCellMouseClick;
            _grid.ColumnHeaderMouseClick -= GridColumnHeaderMouseClick;
            _grid.ColumnWidthChanged -= GridColumnWidthChanged;
            _grid.SelectionChanged -= GridSelectionChanged;
            _grid.Scroll -= GridScroll;
            _grid.Click -= GridClick;
            _grid.DoubleClick -= GridDoubleClick;
            _grid.KeyDown -= GridKeyDown;
            _grid.RowCount = 0;
            _grid.Columns.Clear();
            _grid = null;
            _gridControl = null;
        }

        /// <summary>Builds the grid's columns from the shown GridColumns: left-fixed ones first, then by VisibleIndex.</summary>
        internal void ColumnsChanged()
        {
            if (_grid == null || _rebuildingColumns) return;
            BeginSelectionUpdate();
            _rebuildingColumns = true;
            try
            {
                _grid.Columns.Clear();
                foreach (var column in ShownColumns())
                {
                    var property = _properties.Find(column.FieldName, false);
                    var isImage = column.UnboundType == UnboundColumnType.Object || property != null && typeof(Image).IsAssignableFrom(property.PropertyType);
                    DataGridViewColumn gridColumn = isImage ? new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Normal } : new DataGridViewTextBoxColumn();
                    gridColumn.Tag = column;
                    gridColumn.Name = column.Name;
                    gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
                    gridColumn.AutoSizeMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
                    gridColumn.Width = column.Width;
                    // Unbound columns are always read-only in this stub, and values typed into
                    // them are never passed on. DevExpress lets unbound columns be edited and
                    // hands the new value back through CustomUnboundColumnData.
                    gridColumn.ReadOnly = column.UnboundType != UnboundColumnType.Bound || property == null || property.IsReadOnly;
                    gridColumn.SortMode = column.OptionsColumn.AllowSort == DefaultBoolean.False ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Programmatic;
                    gridColumn.DefaultCellStyle.Alignment = AppearancePainter.ToContentAlignment(column.AppearanceCell.TextOptions.HAlignment);
                    _grid.Columns.Add(gridColumn);
                }

                foreach (DataGridViewColumn gridColumn in _grid.Columns)
                    if (((GridColumn)gridColumn.Tag).Fixed == FixedStyle.Left)
                        gridColumn.Frozen = true;
            }
            finally
            {
                _rebuildingColumns = false;
            }

            ApplyOptions();
            RefreshData();
            EndSelectionUpdate();
        }

        private void ApplyOptions()
        {
            if (_grid == null) return;
            _grid.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            _grid.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
            _grid.MultiSelect = OptionsSelection.MultiSelect;
            // Cell selection with the indicator for selection also selects whole rows by their row header.
            _grid.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect ? DataGridViewSelectionMode.FullRowSelect
                : OptionsSelection.UseIndicatorForSelection ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.CellSelect;
            _grid.RowHeadersVisible = OptionsView.ShowIndicator;
            if (!Appearance.HeaderPanel.BackColor.IsEmpty || !Appearance.HeaderPanel.ForeColor.IsEmpty)
            {
                _grid.EnableHeadersVisualStyles = false;
                AppearancePainter.Apply(Appearance.HeaderPanel, _grid.ColumnHeadersDefaultCellStyle);
            }

            _gridControl?.ShowFindPanel(OptionsFind.AlwaysVisible);
        }

        private int FirstDisplayedColumnIndex()
        {
            return _grid.Columns.Count > 0 ? _grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).First().Index : 0;
        }

        private void GridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!IsDataRow(e.RowIndex)) return;
            e.Value = GetValue(_rows[e.RowIndex], (GridColumn)_grid.Columns[e.ColumnIndex].Tag);
        }

        private void GridCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (!IsDataRow(e.RowIndex)) return;
            var column = (GridColumn)_grid.Columns[e.ColumnIndex].Tag;
            var property = _properties.Find(column.FieldName, false);
            var row = _list[_rows[e.RowIndex]];
            if (property == null || property.IsReadOnly || row == null) return;
            var value = e.Value;
            if (value != null && !property.PropertyType.IsInstanceOfType(value) && property.Converter != null && property.Converter.CanConvertFrom(value.GetType()))
                value = property.Converter.ConvertFrom(value);
            property.SetValue(row, value);
        }

        private void GridCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (!IsDataRow(e.RowIndex) || e.ColumnIndex < 0) return;
            var column = (GridColumn)_grid.Columns[e.ColumnIndex].Tag;
            var listSourceIndex = _rows[e.RowIndex];

            if (!(_grid.Columns[e.ColumnIndex] is DataGridViewImageColumn))
            {
                var args = new CustomColumnDisplayTextEventArgs(column, listSourceIndex, e.Value, column.DisplayFormat.Format(e.Value is DBNull ? null : e.Value));
                CustomColumnDisplayText?.Invoke(this, args);
                e.Value = args.DisplayText;
                e.FormattingApplied = true;
            }
            else if (!(e.Value is Image))
            {
                e.Value = null;
            }

            var appearance = new AppearanceObject();
            var rowStyle = new RowStyleEventArgs(e.RowIndex, appearance);
            RowStyle?.Invoke(this, rowStyle);
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(e.RowIndex, column, appearance));
            AppearancePainter.Apply(appearance, e.CellStyle);
            if (rowStyle.HighPriority)
            {
                if (!appearance.BackColor.IsEmpty) e.CellStyle.SelectionBackColor = appearance.BackColor;
                // The text keeps the row's fore colour, which reads on the row's back colour (the selection's does not).
                if (!appearance.BackColor.IsEmpty || !appearance.ForeColor.IsEmpty) e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
            else if (!OptionsSelection.EnableAppearanceFocusedRow && (_grid.Rows.GetRowState(e.RowIndex) & DataGridViewElementStates.Selected) == 0 ||
                     !OptionsSelection.EnableAppearanceFocusedCell && _grid.CurrentCell != null && _grid.CurrentCell.RowIndex == e.RowIndex && _grid.CurrentCell.ColumnIndex == e.ColumnIndex)
            {
                e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
            }
        }

        private void GridCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var location = _grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location;
            var mouse = new MouseEventArgs(e.Button, e.Clicks, location.X + e.X, location.Y + e.Y, e.Delta);
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(mouse, e.RowIndex, (GridColumn)_grid.Columns[e.ColumnIndex].Tag));
        }

        /// <summary>A header click sorts by that column, ascending first, then the other way; Ctrl adds it to the sorting.</summary>
        private void GridColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0) return;
            var gridColumn = _grid.Columns[e.ColumnIndex];
            if (gridColumn.SortMode == DataGridViewColumnSortMode.NotSortable) return;
            var column = (GridColumn)gridColumn.Tag;
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            // Here Ctrl adds the clicked column to the existing sorting. In DevExpress,
            // Shift+click adds a column to the sorting and Ctrl+click clears that column's
            // sorting.
            if ((Control.ModifierKeys & Keys.Control) == 0)
                foreach (var other in Columns.Where(c => c != column && c.SortIndex >= 0))
                    other.SortIndex = -1;
            column.SortOrder = order;
        }

        private void GridColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            (e.Column.Tag as GridColumn)?.SetWidthFromGrid(e.Column.Width);
        }

        private void GridSelectionChanged(object sender, EventArgs e)
        {
            if (_selectionUpdates > 0) return;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void GridScroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) LeftCoordChanged?.Invoke(this, EventArgs.Empty);
        }

        private void GridClick(object sender, EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        private void GridDoubleClick(object sender, EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        #endregion
    }
}
