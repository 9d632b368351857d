// Stand-in for DevExpress (DevExpress.XtraGrid.GridControl: a DataGridView with a find box and a record navigator), written from the project's callers.
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>The grid control; its MainView (a GridView, made with the control) shows the rows of DataSource.</summary>
    public class GridControl : UserControl
    {
        private readonly DataGridView _grid;
        private readonly TextBox _findBox;
        private readonly ToolStrip _navigator;
        private readonly ToolStripLabel _position;
        private GridView _mainView;
        private object _dataSource;

        public GridControl()
        {
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                BackgroundColor = System.Drawing.SystemColors.Window
            };
            _findBox = new TextBox { Dock = DockStyle.Top, Visible = false };
            _findBox.TextChanged += (s, e) => _mainView?.SetFindText(_findBox.Text);

            _navigator = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
            _position = new ToolStripLabel();
            _navigator.Items.Add(new ToolStripButton("|<", null, (s, e) => MoveFocus(int.MinValue)));
            _navigator.Items.Add(new ToolStripButton("<", null, (s, e) => MoveFocus(-1)));
            _navigator.Items.Add(_position);
            _navigator.Items.Add(new ToolStripButton(">", null, (s, e) => MoveFocus(1)));
            _navigator.Items.Add(new ToolStripButton(">|", null, (s, e) => MoveFocus(int.MaxValue)));
            _grid.CurrentCellChanged += (s, e) => UpdatePosition();
            _grid.RowsAdded += (s, e) => UpdatePosition();
            _grid.RowsRemoved += (s, e) => UpdatePosition();
            // Drag and drop over the rows is the grid control's own.
            _grid.DragEnter += (s, e) => OnDragEnter(e);
            _grid.DragOver += (s, e) => OnDragOver(e);
            _grid.DragDrop += (s, e) => OnDragDrop(e);

            Controls.Add(_grid);
            Controls.Add(_findBox);
            Controls.Add(_navigator);
            MainView = new GridView();
        }

        /// <summary>The view that shows the rows; setting another view moves the grid over to it.</summary>
        public GridView MainView
        {
            get => _mainView;
            set
            {
                if (value == null || value == _mainView) return;
                _mainView?.Detach();
                value.GridControl?.ReleaseView(value);
                _mainView = value;
                _findBox.Text = string.Empty;
                value.Attach(this, _grid);
            }
        }

        /// <summary>The rows: a list, a DataTable/DataView or any IEnumerable.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                _dataSource = value;
                _mainView?.SetDataSource(value);
            }
        }

        /// <summary>Lets the rows take drops; the drag events are raised on the grid control.</summary>
        public override bool AllowDrop
        {
            get => base.AllowDrop;
            set
            {
                base.AllowDrop = value;
                _grid.AllowDrop = value;
            }
        }

        /// <summary>Shows a record navigator (first, previous, position, next, last) below the rows.</summary>
        public bool UseEmbeddedNavigator
        {
            get => _navigator.Visible;
            set => _navigator.Visible = value;
        }

        /// <summary>Reads the rows from the data source anew and repaints.</summary>
        public override void Refresh()
        {
            _mainView?.RefreshData();
            base.Refresh();
        }

        internal void ShowFindPanel(bool visible)
        {
            _findBox.Visible = visible;
        }

        private void ReleaseView(GridView view)
        {
            if (_mainView != view) return;
            view.Detach();
            _mainView = new GridView();
            _mainView.Attach(this, _grid);
        }

        private void MoveFocus(int delta)
        {
            if (_mainView == null || _mainView.RowCount == 0) return;
            var current = Math.Max(0, _mainView.FocusedRowHandle);
            var target = delta == int.MinValue ? 0 : delta == int.MaxValue ? _mainView.RowCount - 1 : current + delta;
            _mainView.FocusedRowHandle = Math.Max(0, Math.Min(_mainView.RowCount - 1, target));
        }

        private void UpdatePosition()
        {
            var handle = _mainView?.FocusedRowHandle ?? -1;
            _position.Text = string.Format("{0} / {1}", handle >= 0 ? handle + 1 : 0, _mainView?.RowCount ?? 0);
        }
    }
}
