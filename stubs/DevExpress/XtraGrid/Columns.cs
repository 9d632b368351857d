// Stand-in for DevExpress (DevExpress.XtraGrid.Columns), written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle
    {
        None,
        Left
    }

    public class OptionsColumn
    {
        internal GridColumn Column;

        private DefaultBoolean _allowSort;
        private bool _showCaption = true;

        /// <summary>False stops sorting by this column's header.</summary>
        public DefaultBoolean AllowSort
        {
            get => _allowSort;
            set
            {
                _allowSort = value;
                Column?.Changed();
            }
        }

        /// <summary>False leaves the column's header empty.</summary>
        public bool ShowCaption
        {
            get => _showCaption;
            set
            {
                _showCaption = value;
                Column?.Changed();
            }
        }
    }

    /// <summary>
    /// A column of a GridView: bound to the rows' field FieldName, or unbound (UnboundType other than Bound) with
    /// its values from the view's CustomUnboundColumnData; an unbound Object column (or a field of type Image) shows
    /// Image values as pictures. Hidden columns have VisibleIndex -1.
    /// </summary>
    public class GridColumn
    {
        private string _fieldName = string.Empty;
        private string _caption;
        private string _name = string.Empty;
        private int _width = 75;
        private int _sortIndex = -1;
        private ColumnSortOrder _sortOrder;
        private UnboundColumnType _unboundType;
        private FixedStyle _fixed;
        private int _pendingVisibleIndex = -1;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn { Column = this };
        }

        internal GridColumnCollection Collection { get; set; }
        internal GridView View => Collection?.View;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value ?? string.Empty;
                Changed();
            }
        }

        /// <summary>Header text; the field name when no caption is set.</summary>
        public string Caption
        {
            get => string.IsNullOrEmpty(_caption) ? _fieldName : _caption;
            set
            {
                _caption = value;
                Changed();
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value ?? string.Empty;
                Changed();
            }
        }

        public bool Visible
        {
            get => VisibleIndex >= 0;
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? int.MaxValue : -1;
            }
        }

        /// <summary>Position among the visible columns; setting it moves the column there, -1 hides it.</summary>
        public int VisibleIndex
        {
            get => Collection?.VisibleOrder.IndexOf(this) ?? _pendingVisibleIndex;
            set
            {
                if (Collection == null)
                {
                    // Kept until the column is added to a view.
                    _pendingVisibleIndex = value < 0 ? -1 : value;
                    return;
                }

                var order = Collection.VisibleOrder;
                order.Remove(this);
                if (value >= 0) order.Insert(Math.Min(value, order.Count), this);
                Changed();
            }
        }

        /// <summary>Position in the view's column collection.</summary>
        public int AbsoluteIndex
        {
            get => Collection?.IndexOf(this) ?? -1;
            set => Collection?.Move(this, value);
        }

        /// <summary>Place among the sorted columns; -1 when the rows are not sorted by this column.</summary>
        public int SortIndex
        {
            get => _sortIndex;
            set
            {
                _sortIndex = value < 0 ? -1 : value;
                if (_sortIndex < 0) _sortOrder = ColumnSortOrder.None;
                else if (_sortOrder == ColumnSortOrder.None) _sortOrder = ColumnSortOrder.Ascending;
                View?.RefreshData();
            }
        }

        public ColumnSortOrder SortOrder
        {
            get => _sortOrder;
            set
            {
                _sortOrder = value;
                if (value == ColumnSortOrder.None) _sortIndex = -1;
                else if (_sortIndex < 0) _sortIndex = Collection?.Count(c => c.SortIndex >= 0) ?? 0;
                View?.RefreshData();
            }
        }

        public UnboundColumnType UnboundType
        {
            get => _unboundType;
            set
            {
                _unboundType = value;
                Changed();
            }
        }

        /// <summary>Left keeps the column at the left edge while the grid scrolls sideways.</summary>
        public FixedStyle Fixed
        {
            get => _fixed;
            set
            {
                _fixed = value;
                Changed();
            }
        }

        public int Width
        {
            get => _width;
            set
            {
                _width = value;
                Changed();
            }
        }

        public OptionsColumn OptionsColumn { get; }

        /// <summary>Cell look; its TextOptions.HAlignment aligns the cell text.</summary>
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        internal void SetPendingVisibleIndex(int visibleIndex)
        {
            _pendingVisibleIndex = visibleIndex;
        }

        internal void SetWidthFromGrid(int width)
        {
            _width = width;
        }

        internal void Changed()
        {
            View?.ColumnsChanged();
        }
    }

    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> _columns = new List<GridColumn>();
        internal readonly List<GridColumn> VisibleOrder = new List<GridColumn>();

        internal GridColumnCollection(GridView view)
        {
            View = view;
        }

        internal GridView View { get; }

        public int Count => _columns.Count;

        public GridColumn this[int index] => _columns[index];

        /// <summary>The column of a field name (or, failing that, of a column name); null when there is none.</summary>
        public GridColumn this[string fieldName] =>
            _columns.FirstOrDefault(c => c.FieldName == fieldName) ?? _columns.FirstOrDefault(c => c.Name == fieldName);

        /// <summary>Adds a column; it stays hidden until its Visible or VisibleIndex is set.</summary>
        public GridColumn Add()
        {
            var column = new GridColumn();
            Add(column);
            return column;
        }

        public void Add(GridColumn column)
        {
            var visibleIndex = column.VisibleIndex;
            column.Collection?.Remove(column);
            column.Collection = this;
            _columns.Add(column);
            if (visibleIndex >= 0) VisibleOrder.Insert(Math.Min(visibleIndex, VisibleOrder.Count), column);
            View.ColumnsChanged();
        }

        /// <summary>Adds a shown column for the field.</summary>
        public GridColumn AddVisible(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Name = fieldName };
            Add(column);
            column.Visible = true;
            return column;
        }

        public void Remove(GridColumn column)
        {
            if (!_columns.Remove(column)) return;
            column.SetPendingVisibleIndex(VisibleOrder.IndexOf(column));
            VisibleOrder.Remove(column);
            column.Collection = null;
            View.ColumnsChanged();
        }

        public void Clear()
        {
            foreach (var column in _columns) column.Collection = null;
            _columns.Clear();
            VisibleOrder.Clear();
            View.ColumnsChanged();
        }

        internal int IndexOf(GridColumn column)
        {
            return _columns.IndexOf(column);
        }

        internal void Move(GridColumn column, int index)
        {
            if (!_columns.Remove(column)) return;
            _columns.Insert(Math.Max(0, Math.Min(index, _columns.Count)), column);
            View.ColumnsChanged();
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return _columns.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
