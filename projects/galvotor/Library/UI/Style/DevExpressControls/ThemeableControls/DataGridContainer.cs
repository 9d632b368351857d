using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.Theme;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// A grid (GridControl with one GridView) that shows the rows of a list or table, keeps the
    /// selected row objects in SelectedRows, offers row buttons (image columns whose click raises
    /// RowButtonClick with the row) and exports the shown rows to Excel, CSV or a DataSet file.
    /// </summary>
    public class DataGridContainer : ThemeableUserControlBase
    {
        /// <summary>
        /// How rows are selected. SingleRow and SelectRow select one whole row; the other modes
        /// select several whole rows at once.
        /// </summary>
        public enum SelectionModeEnum
        {
            SingleRow,
            MultiRow,
            Multiselect,
            MultiSelectCheckOnlyNoButtons,
            CheckboxSelectorColumn,
            CheckBoxRowSelect,
            SelectRow
        }

        private readonly Dictionary<string, GridColumn> rowButtonColumns = new Dictionary<string, GridColumn>();
        private readonly Dictionary<GridColumn, Image> rowButtonImages = new Dictionary<GridColumn, Image>();
        private GridControl gridControl;
        private GridView gridView;
        private SelectedRowCollection selectedRows;
        private ContextMenuStrip exportMenu;
        private ToolStripMenuItem exportCsvMenuItem;
        private ToolStripMenuItem exportExcelMenuItem;
        private SelectionModeEnum selectionMode;
        private Color? headerColor;
        private bool syncingSelection;
        private IContainer components;

        public DataGridContainer()
        {
            InitializeComponent();
            SetGridView(gridControl.MainView);
            RowHeight = 32;
            SelectionMode = SelectionModeEnum.SingleRow;
            UpdateLanguage();
        }

        #region Events

        /// <summary>
        /// Raised when the grid is scrolled sideways; the sender is the grid view.
        /// </summary>
        public event EventHandler LeftCoordChanged;

        public event EventHandler<RowButtonEventArgs> RowButtonClick;

        public event EventHandler<ButtonShowingEventArgs> ButtonShowing;

        /// <summary>
        /// Raised for each row that enters or leaves SelectedRows.
        /// </summary>
        public event EventHandler SelectionChanged;

        public event EventHandler<RowEventArgs> RowDoubleClick;

        #endregion

        #region Properties

        public int LeftCoord
        {
            get => gridView.LeftCoord;
            set => gridView.LeftCoord = value;
        }

        public override bool AllowDrop
        {
            get => gridControl.AllowDrop;
            set
            {
                base.AllowDrop = value;
                gridControl.AllowDrop = value;
            }
        }

        public bool MultiSelect
        {
            get => gridView.OptionsSelection.MultiSelect;
            set => gridView.OptionsSelection.MultiSelect = value;
        }

        public GridMultiSelectMode MultiSelectMode
        {
            get => gridView.OptionsSelection.MultiSelectMode;
            set => gridView.OptionsSelection.MultiSelectMode = value;
        }

        /// <summary>
        /// Back colour of the column headers; null takes the theme's column header colour.
        /// </summary>
        public Color? HeaderColor
        {
            get => headerColor;
            set
            {
                headerColor = value;
                ApplyColors();
            }
        }

        /// <summary>
        /// The selected row objects; they stay selected while the find text hides them.
        /// </summary>
        public SelectedRowCollection SelectedRows => selectedRows;

        /// <summary>
        /// Shows the find box above the rows (the stand-in's only filter).
        /// </summary>
        public bool ShowAutoFilterRow
        {
            get => gridView.OptionsFind.AlwaysVisible;
            set => gridView.OptionsFind.AlwaysVisible = value;
        }

        // The following display options are kept for the callers; the stand-in grid has no column
        // filter menus, detail views, footer, group panel or filter panel to switch.
        public bool AllowFilter { get; set; }

        public bool EnableMasterViewMode { get; set; }

        public bool ShowFooter { get; set; }

        public bool ShowGroupPanel { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; } = ShowFilterPanelMode.Never;

        public bool ColumnAutoWidth
        {
            get => gridView.OptionsView.ColumnAutoWidth;
            set => gridView.OptionsView.ColumnAutoWidth = value;
        }

        /// <summary>
        /// Width of the frame around the grid, in pixels.
        /// </summary>
        public int BorderWidth
        {
            get => Padding.All;
            set => Padding = new Padding(value);
        }

        public int RowHeight
        {
            get => gridView.RowHeight;
            set => gridView.RowHeight = value;
        }

        public SelectionModeEnum SelectionMode
        {
            get => selectionMode;
            set
            {
                selectionMode = value;
                MultiSelect = value != SelectionModeEnum.SingleRow && value != SelectionModeEnum.SelectRow;
                MultiSelectMode = GridMultiSelectMode.RowSelect;
            }
        }

        /// <summary>
        /// The type of the rows given to the last SetDataSource (DataRowView for a table).
        /// </summary>
        public Type DataSourceType { get; private set; }

        #endregion

        #region Grid view

        public GridView GetGridView()
        {
            return gridView;
        }

        /// <summary>
        /// Shows the rows through another view; the selection starts empty.
        /// </summary>
        public void SetGridView(GridView view)
        {
            if (gridView != null)
            {
                gridView.RowCellClick -= GridView_RowCellClick;
                gridView.DoubleClick -= GridView_DoubleClick;
                gridView.SelectionChanged -= GridView_SelectionChanged;
                gridView.LeftCoordChanged -= GridView_LeftCoordChanged;
                gridView.CustomUnboundColumnData -= GridView_CustomUnboundColumnData;
                selectedRows.RemoveSelectionChanged(SelectedRows_Changed);
            }

            gridControl.MainView = view;
            gridView = view;
            selectedRows = new SelectedRowCollection(view);
            selectedRows.AddSelectionChanged(SelectedRows_Changed);

            gridView.RowCellClick += GridView_RowCellClick;
            gridView.DoubleClick += GridView_DoubleClick;
            gridView.SelectionChanged += GridView_SelectionChanged;
            gridView.LeftCoordChanged += GridView_LeftCoordChanged;
            gridView.CustomUnboundColumnData += GridView_CustomUnboundColumnData;
            ApplyColors();
        }

        /// <summary>
        /// Scrolls the grid sideways and raises LeftCoordChanged.
        /// </summary>
        public void DoLeftCoordChanged(int value)
        {
            gridView.LeftCoord = value;
            LeftCoordChanged?.Invoke(gridView, EventArgs.Empty);
        }

        #endregion

        #region Data source

        /// <summary>
        /// Shows the items. A list is shown through a BindingList over the same list, so rows
        /// added or deleted in the grid are added to or deleted from the caller's list.
        /// </summary>
        public void SetDataSource<T>(IEnumerable<T> dataSource)
        {
            DataSourceType = typeof(T);
            object source = null;
            if (dataSource != null)
            {
                source = dataSource as IBindingList ?? new BindingList<T>(dataSource as IList<T> ?? dataSource.ToList());
            }

            ShowData(source);
        }

        public void SetDataSource(DataTable dataSource)
        {
            DataSourceType = typeof(DataRowView);
            ShowData(dataSource);
        }

        /// <summary>
        /// Shows ORM rows of the given type; the column captions are the display names of the ORM
        /// fields.
        /// </summary>
        public void SetDataSource(Type datasourceType, object dataSource, OrmTypeInfo ormTypeInfo)
        {
            DataSourceType = datasourceType;
            ShowData(dataSource);

            if (ormTypeInfo != null)
            {
                foreach (var field in ormTypeInfo.OrmFields)
                {
                    var column = gridView.Columns[field.FieldName];
                    if (column != null && !rowButtonImages.ContainsKey(column) && field.DisplayName != null)
                    {
                        column.Caption = field.DisplayName.GetString(SelectedLanguage);
                    }
                }
            }
        }

        /// <summary>
        /// The row button columns stay shown first but move behind the data columns in the column
        /// collection, so Columns[0] is the first field of the rows.
        /// </summary>
        private void ShowData(object dataSource)
        {
            gridControl.DataSource = dataSource;

            foreach (var column in rowButtonColumns.Values)
            {
                column.AbsoluteIndex = gridView.Columns.Count - 1;
            }
        }

        #endregion

        #region Row buttons

        /// <summary>
        /// Shows the image as a button in every row, in a column of its own at the left. A column
        /// of the rows with the same field name is replaced by it. Without a caption the header
        /// stays empty.
        /// </summary>
        public void SetRowButtonColumn(string fieldName, Image image, string caption)
        {
            RemoveButtonColumn(fieldName);
            var boundColumn = gridView.Columns[fieldName];
            if (boundColumn != null)
            {
                gridView.Columns.Remove(boundColumn);
            }

            var column = new GridColumn
            {
                FieldName = fieldName,
                Name = fieldName,
                Caption = caption,
                UnboundType = UnboundColumnType.Object,
                Width = (image?.Width ?? 16) + 12
            };
            column.OptionsColumn.AllowSort = DefaultBoolean.False;
            column.OptionsColumn.ShowCaption = !string.IsNullOrEmpty(caption);

            rowButtonColumns[fieldName] = column;
            rowButtonImages[column] = image;
            gridView.Columns.Add(column);
            column.VisibleIndex = 0;
        }

        public void RemoveButtonColumn(string fieldName)
        {
            if (rowButtonColumns.TryGetValue(fieldName, out var column))
            {
                rowButtonColumns.Remove(fieldName);
                rowButtonImages.Remove(column);
                gridView.Columns.Remove(column);
            }
        }

        /// <summary>
        /// Asks ButtonShowing whether the row shows the button; true when nobody answers.
        /// </summary>
        private bool IsButtonShown(GridColumn column, object row)
        {
            var args = new ButtonShowingEventArgs(column.FieldName, row);
            ButtonShowing?.Invoke(this, args);
            return args.Visible;
        }

        private void GridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.IsGetData && rowButtonImages.TryGetValue(e.Column, out var image))
            {
                e.Value = IsButtonShown(e.Column, e.Row) ? image : null;
            }
        }

        private void GridView_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (e.Column == null || !rowButtonImages.ContainsKey(e.Column))
            {
                return;
            }

            var row = gridView.GetRow(e.RowHandle);
            if (row != null && IsButtonShown(e.Column, row))
            {
                RowButtonClick?.Invoke(this, new RowButtonEventArgs(e.Column.FieldName, row));
            }
        }

        #endregion

        #region Selection and mouse

        /// <summary>
        /// Brings SelectedRows in line with the rows selected in the grid: shown rows that are not
        /// selected leave it, selected rows join it; rows the find text hides keep their state.
        /// </summary>
        private void GridView_SelectionChanged(object sender, EventArgs e)
        {
            if (syncingSelection)
            {
                return;
            }

            syncingSelection = true;
            try
            {
                var selected = gridView.GetSelectedRows().Select(gridView.GetRow).Where(r => r != null).ToList();
                for (int handle = 0; handle < gridView.RowCount; handle++)
                {
                    var row = gridView.GetRow(handle);
                    if (row != null && !selected.Contains(row))
                    {
                        selectedRows.Remove(row);
                    }
                }

                foreach (var row in selected)
                {
                    selectedRows.Add(row);
                }
            }
            finally
            {
                syncingSelection = false;
            }
        }

        private void SelectedRows_Changed(object sender, EventArgs e)
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A double click on a data row raises RowDoubleClick with that row.
        /// </summary>
        private void GridView_DoubleClick(object sender, EventArgs e)
        {
            int rowHandle = e is MouseEventArgs mouse ? gridView.CalcHitInfo(mouse.Location).RowHandle : gridView.FocusedRowHandle;
            var row = gridView.GetRow(rowHandle);
            if (row != null)
            {
                RowDoubleClick?.Invoke(this, new RowEventArgs(row));
            }
        }

        private void GridView_LeftCoordChanged(object sender, EventArgs e)
        {
            LeftCoordChanged?.Invoke(sender, e);
        }

        private void GridControl_DragDrop(object sender, DragEventArgs e)
        {
            OnDragDrop(e);
        }

        #endregion

        #region Export

        /// <summary>
        /// Asks for a file and writes the shown rows to it as an Excel workbook.
        /// </summary>
        public void ExportToXlsFile()
        {
            var fileName = AskExportFileName("xlsx", "Excel (*.xlsx)|*.xlsx");
            if (fileName != null)
            {
                ExportToXlsFile(fileName);
            }
        }

        public void ExportToXlsFile(string fileName)
        {
            gridView.ExportToXlsx(fileName);
        }

        /// <summary>
        /// Asks for a file and writes the shown rows to it as comma-separated text.
        /// </summary>
        public void ExportToCsvFile()
        {
            var fileName = AskExportFileName("csv", "CSV (*.csv)|*.csv");
            if (fileName != null)
            {
                ExportToCsvFile(fileName);
            }
        }

        public void ExportToCsvFile(string fileName)
        {
            gridView.ExportToCsv(fileName);
        }

        /// <summary>
        /// Asks for a file and writes the shown rows to it as a DataSet (XML with its schema).
        /// </summary>
        public void ExportToDataSet()
        {
            var fileName = AskExportFileName("xml", "DataSet (*.xml)|*.xml");
            if (fileName != null)
            {
                ExportToDataSet(fileName);
            }
        }

        /// <summary>
        /// One table of the shown data columns (the row buttons left out), with the cell values;
        /// an empty value is written as DBNull.
        /// </summary>
        public void ExportToDataSet(string fileName)
        {
            var columns = gridView.Columns.Where(c => c.Visible && !rowButtonImages.ContainsKey(c)).OrderBy(c => c.VisibleIndex).ToList();
            var table = new DataTable(DataSourceType?.Name ?? "Table");
            foreach (var column in columns)
            {
                table.Columns.Add(column.Caption, typeof(object));
            }

            for (int handle = 0; handle < gridView.RowCount; handle++)
            {
                table.Rows.Add(columns.Select(c => gridView.GetRowCellValue(handle, c) ?? DBNull.Value).ToArray());
            }

            var dataSet = new DataSet("Export");
            dataSet.Tables.Add(table);
            dataSet.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// The chosen file, or null when the user cancels.
        /// </summary>
        private string AskExportFileName(string extension, string filter)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dialog.DefaultExt = extension;
                dialog.Filter = filter;
                dialog.FileName = Path.ChangeExtension(DataSourceType?.Name ?? "Export", extension);
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private void ExportCsvMenuItem_Click(object sender, EventArgs e)
        {
            ExportToCsvFile();
        }

        private void ExportExcelMenuItem_Click(object sender, EventArgs e)
        {
            ExportToXlsFile();
        }

        #endregion

        #region Theme and language

        protected override void SetTheme(ITheme theme)
        {
            base.SetTheme(theme);
            gridControl.Font = Theme.GridViewFont;
            ApplyColors();
        }

        /// <summary>
        /// Even rows in the grid colour, odd rows in the alternating colour, headers in
        /// HeaderColor or the theme's header colour.
        /// </summary>
        private void ApplyColors()
        {
            gridView.Appearance.EvenRow.BackColor = Theme.GridViewDefaultBackColor;
            gridView.Appearance.OddRow.BackColor = Theme.AlternatingRowsDefaultBackColor;
            gridView.Appearance.HeaderPanel.BackColor = headerColor ?? Theme.GridViewColumnHeaderColor;
            gridView.LayoutChanged();
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            var language = Language<LanguageItems>();
            exportCsvMenuItem.Text = language.DataGridContainerCreateExportMenuBtnExportToCsvCaption;
            exportExcelMenuItem.Text = language.DataGridContainerCreateExportMenuBtnExportToExcelCaption;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            gridControl = new GridControl();
            exportMenu = new ContextMenuStrip(components);
            exportCsvMenuItem = new ToolStripMenuItem();
            exportExcelMenuItem = new ToolStripMenuItem();
            exportMenu.SuspendLayout();
            SuspendLayout();
            // 
            // exportMenu
            // 
            exportMenu.Items.AddRange(new ToolStripItem[] { exportExcelMenuItem, exportCsvMenuItem });
            exportMenu.Name = "exportMenu";
            exportExcelMenuItem.Name = "exportExcelMenuItem";
            exportExcelMenuItem.Click += ExportExcelMenuItem_Click;
            exportCsvMenuItem.Name = "exportCsvMenuItem";
            exportCsvMenuItem.Click += ExportCsvMenuItem_Click;
            // 
            // gridControl
            // 
            gridControl.ContextMenuStrip = exportMenu;
            gridControl.Dock = DockStyle.Fill;
            gridControl.Location = new Point(0, 0);
            gridControl.Name = "gridControl";
            gridControl.Size = new Size(600, 400);
            gridControl.TabIndex = 0;
            gridControl.DragDrop += GridControl_DragDrop;
            // 
            // DataGridContainer
            // 
            Controls.Add(gridControl);
            Name = "DataGridContainer";
            Size = new Size(600, 400);
            exportMenu.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
