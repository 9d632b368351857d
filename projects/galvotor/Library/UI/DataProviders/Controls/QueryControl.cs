/*
 * Lets a user type SQL in a syntax-highlighting editor, run it against the assigned data provider
 * and see the rows in a DevExpress grid below. A run starts from the execute button or from F5
 * pressed in the control or any of its children. It reads the whole result into a DataTable,
 * builds one grid column per table column, binds the table and then adds a leading "#" row-number
 * column. Grid options and grid event handlers are set up only on the first run, guarded by a
 * flag. Cloning raises an event with the provider and the full editor text, and dropping a data
 * provider object on the editor inserts its technical name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.DataProviders;
using galvotor.Library.Logging;
using galvotor.Library.UI.DataProviders.Controller;
using galvotor.Library.UI.DataProviders.Helper;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using FastColoredTextBoxNS;

namespace galvotor.Library.UI.DataProviders.Controls
{
    public class QueryControl : ThemeableUserControlBase
    {
        /// <summary>
        /// Starts with an empty delegate so the Invoke in CloneQuery works even when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<QueryEventArgs> CloneQueryWindow = delegate { };
        private LanguageItems languageItems;
        private IDataProvider _DataProvider;
        /// <summary>
        /// Becomes true on the first AddRowNumberCountColumn call, so grid options and grid
        /// handlers are applied once per control while the "#" column is added on each run.
        /// </summary>
        private bool _GridViewInitialised;
        
        public QueryControl()
        {
            InitializeComponent();
            InitFCTB();

            // WinForms does not pass a child's KeyDown up to its parent, so the F5 handler is
            // attached to the control and to each child that can hold focus.
            this.KeyDown += QueryControl_KeyDown;
            splitContainer.KeyDown += QueryControl_KeyDown;
            fastColoredTextBoxQuery.KeyDown += QueryControl_KeyDown;
            dataGridContainerWithToolbar.KeyDown += QueryControl_KeyDown;
            tableLayoutPanel.KeyDown += QueryControl_KeyDown;
            flowLayoutPanel.KeyDown += QueryControl_KeyDown;
            autoWidthButtonQuery.KeyDown += QueryControl_KeyDown;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();

            this.languageItems = Language<LanguageItems>();
            // Replaces the designer placeholder captions with the texts from the language items.
            autoWidthButtonQuery.Text = languageItems.QueryControlButtonExecuteText;
            autoWidthButtonClone.Text = languageItems.QueryControlButtonCloneText;
        }

        #region dragdrop things

        private void InitFCTB()
        {
            fastColoredTextBoxQuery.AllowDrop = true;
            fastColoredTextBoxQuery.DragDrop += FastColoredTextBoxQuery_DragDrop;
            fastColoredTextBoxQuery.DragEnter += FastColoredTextBoxQuery_DragEnter;
            fastColoredTextBoxQuery.DragLeave += FastColoredTextBoxQuery_DragLeave;
        }

        /// <summary>
        /// Returns the selection when one exists, otherwise the whole text. With "SELECT 1; SELECT
        /// 2" in the editor and "SELECT 2" selected, only "SELECT 2" is executed. The setter
        /// replaces the whole text.
        /// </summary>
        public string Query
        {
            get => string.IsNullOrEmpty(fastColoredTextBoxQuery.SelectedText) ? fastColoredTextBoxQuery.Text : fastColoredTextBoxQuery.SelectedText;
            set => fastColoredTextBoxQuery.Text = value;
        }

        public IDataProvider DataProvider
        {
            get => _DataProvider;
            set
            {
                _DataProvider = value;
                // The label shows the result of the filter's ToString instead of the raw
                // connection string. A null provider passes null to the filter.
                var connectionStringFilter = new ConnectionStringPassWordFilter(_DataProvider?.ConnectionString);
                labelDataProvider.Text = connectionStringFilter.ToString();
            }
        }
        private void autoWidthButtonQuery_Click(object sender, EventArgs e)
        {
            ExecuteQuery();
        }

        private void autoWidthButtonClone_Click(object sender, EventArgs e)
        {
            CloneQuery();
        }

        private void CloneQuery()
        {
            // Uses the full editor text, not Query, so a selection does not narrow what the clone
            // receives.
            CloneQueryWindow.Invoke(this, new QueryEventArgs(DataProvider, fastColoredTextBoxQuery.Text));
        }
        
        private void ExecuteQuery()
        {
            // With no provider or a blank query the grid is only unbound and nothing is read. The
            // row-number step at the end still runs.
            if (DataProvider == null || string.IsNullOrWhiteSpace(Query))
            {
                dataGridContainerWithToolbar.SetDataSource(null);
            }
            else
            {
                // Any failure while resetting the grid is swallowed so it cannot stop the query
                // from running.
                try
                {
                    // clean up the datagridview
                    dataGridContainerWithToolbar.SetDataSource(null);
                    dataGridContainerWithToolbar.GridView.Columns.Clear();
                    dataGridContainerWithToolbar.Refresh();
                }
                catch (Exception)
                {
                }

                // The previous cursor is kept so the finally block restores it whether the load
                // succeeds or throws.
                var cursor = Cursor;
                DataTable dataTable = null;
                #region load data
                try
                {
                    Cursor = Cursors.WaitCursor;
                    IDataReader dataReader = null;
                    try
                    {
                        // Errors from GetReader propagate out of ExecuteQuery to the button click
                        // or key handler that called it.
                        dataReader = DataProvider.GetReader(Query);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    dataTable = new DataTable();
                    
                    try
                    {
                        // Load pulls every row from the reader into memory before anything is
                        // bound to the grid.
                        dataTable.Load(dataReader);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // Builds one message from the exception text plus the RowError of each
                            // row with errors, one per line. It logs that message and throws it as
                            // a new exception.
                            var error = e.Message;
                            foreach (DataRow errorRow in dataTable?.GetErrors())
                            { 
                                error += Environment.NewLine + errorRow.RowError;
                            }
                            Logger.Instance.Error(error);
                            throw new Exception(error);
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                       
                    }

                    // Columns are built explicitly from the table schema before binding.
                    // CreateGridColumns itself also unbinds and clears the grid first.
                    CreateGridColumns(dataTable);

                    try
                    {
                        dataGridContainerWithToolbar.SetDataSource(dataTable);
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.Error("datagridviewException" + ex.Message);
                        throw;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    Cursor = cursor;
                }
                #endregion
            }

            // Runs in both branches, after the grid has been bound or cleared.
            AddRowNumberCountColumn();
        }

        private void AddRowNumberCountColumn()
        {
            var gv = dataGridContainerWithToolbar.GridView;
            // The "#" column is unbound and integer-typed, moved to absolute index 0, fixed on the
            // left, 50 wide and not sortable. Its values come from Gv_CustomUnboundColumnData.
            var col = gv.Columns.AddVisible("#");
            col.AbsoluteIndex = 0;
            col.Fixed = FixedStyle.Left;
            col.Width = 50;
            col.UnboundType = UnboundColumnType.Integer;
            col.OptionsColumn.AllowSort = DefaultBoolean.False;

            if (_GridViewInitialised)
            {
                return;
            }
            else
            {
                _GridViewInitialised = true;

                gv.OptionsCustomization.AllowRowSizing = true;
                gv.OptionsBehavior.Editable = true;
                gv.OptionsSelection.EnableAppearanceFocusedCell = true;
                gv.FocusRectStyle = DrawFocusRectStyle.CellFocus;
                gv.OptionsFind.AlwaysVisible = true;
                gv.OptionsSelection.EnableAppearanceFocusedCell = true;
                gv.OptionsSelection.UseIndicatorForSelection = true;
                gv.OptionsSelection.EnableAppearanceFocusedCell = true;
                gv.OptionsBehavior.ReadOnly = false;
                gv.OptionsSelection.EnableAppearanceFocusedRow = true;
                gv.FocusRectStyle = DrawFocusRectStyle.CellFocus;
                // These subscriptions sit inside the once-only branch so later runs do not add
                // them again.
                gv.KeyDown += Gv_KeyDown;
                gv.RowCellStyle += Gv_RowCellStyle;
                gv.CustomUnboundColumnData += Gv_CustomUnboundColumnData;
                gv.CustomUnboundColumnData += Gv_CustomUnboundColumnData;

            }
        }

        private void Gv_KeyDown(object sender, KeyEventArgs e)
        {
            var gv = sender as GridView;
            // Calling the base OnKeyDown raises this control's KeyDown, so F5 pressed inside the
            // grid also reaches QueryControl_KeyDown.
            base.OnKeyDown(e);
            // Ctrl+C copies only the focused cell's value as text, and nothing when the value is
            // null or empty. The key is marked handled in both cases.
            if ((e.KeyCode == Keys.C) && e.Control)
            {
                if (gv.GetRowCellValue(gv.FocusedRowHandle, gv.FocusedColumn) != null &&
                    gv.GetRowCellValue(gv.FocusedRowHandle, gv.FocusedColumn).ToString() != string.Empty)
                {
                    Clipboard.SetText(gv.GetRowCellValue(gv.FocusedRowHandle, gv.FocusedColumn).ToString());
                }
                e.Handled = true;
            }
        }

        private void Gv_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            var gv = sender as GridView;
            // Only the focused row is recoloured. Other rows keep the appearance the view gives
            // them.
            if (e.RowHandle == gv.FocusedRowHandle)
            {
                e.Appearance.BackColor = Color.BlanchedAlmond ;
                e.Appearance.ForeColor = Color.Black;
            }
        }

        private void Gv_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            var gv = sender as GridView;
            if (e.Column.FieldName == "#" && e.IsGetData)
            {
                 // Shows the row handle plus one, so the row at handle 0 reads 1 and the row at
                 // handle 9 reads 10.
                 e.Value = gv.GetRowHandle(e.ListSourceRowIndex) +1;
            }
           
        }

        private void DataAdapter_FillError(object sender, FillErrorEventArgs e)
        {
            // Yes lets the fill continue past the failing row. No stops it and rethrows the error.
            if (MessageBox.Show(e.Errors.Message + "\nDoorgaan?", "Fout bij database-laden", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                e.Continue = true;
            }
            else
            {
                e.Continue = false;
                throw e.Errors; 
            }
        }

        #endregion

        #region Premade code für DataGridview columnstuff

        private void CreateGridColumns(DataTable dataTable)
        {
            dataGridContainerWithToolbar.SetDataSource(null);
            dataGridContainerWithToolbar.GridView.Columns.Clear();
            // Automatic column creation is turned off before the columns are added here by hand.
            dataGridContainerWithToolbar.AutoPopulateColumns = false;
            GridColumn dataGridViewCol;
            int destIndex = 0;
            foreach (DataColumn dataColumn in dataTable.Columns)
            {
                dataGridViewCol = new GridColumn();
                // Caption, field name and name all take the DataTable column name, so binding
                // matches columns by name. VisibleIndex follows the table's column order, starting
                // at 0.
                dataGridViewCol.Caption = dataGridViewCol.FieldName = dataGridViewCol.Name = dataColumn.ColumnName;
                dataGridViewCol.VisibleIndex = destIndex;
                dataGridContainerWithToolbar.GridView.Columns.Add(dataGridViewCol);

                destIndex++;

            }
        }
        #endregion

        #region FastColoredTextBox -> dragdrop up-down keys
        private void FastColoredTextBoxQuery_DragDrop(object sender, DragEventArgs e)
        {
            // The drop only takes effect when the data holds an IDataProviderObject. The object's
            // technical name is then inserted at the text position under the drop point.
            if (sender is FastColoredTextBox textBox &&
                e.Data.GetData(typeof(IDataProviderObject).FullName) is IDataProviderObject dataProviderObject)
            {
                // The drop point arrives in screen coordinates. It is converted to client
                // coordinates and then to a character index in the text.
                var caretPosition = textBox.PointToPosition(textBox.PointToClient(new Point(e.X, e.Y)));
                // The whole text is reassigned with the name inserted at that index.
                textBox.Text = textBox.Text.Insert(caretPosition, dataProviderObject.TechnicalName);
            }
        }

        private void FastColoredTextBoxQuery_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the copy cursor only when the dragged data holds an IDataProviderObject. Any
            // other drag shows no-drop.
            if (e.Data.GetData(typeof(IDataProviderObject).FullName) is IDataProviderObject)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void FastColoredTextBoxQuery_DragLeave(object sender, EventArgs e)
        {
        }
        #endregion

        private void QueryControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // Suppressing the key press keeps F5 from also reaching the focused child control.
                e.SuppressKeyPress = true;
                ExecuteQuery();
            }
        }

        private void tableLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private IContainer components;
        private SplitContainer splitContainer;
        private DataGridContainerWithToolbar dataGridContainerWithToolbar;
        private TableLayoutPanel tableLayoutPanel;
        private FlowLayoutPanel flowLayoutPanel;
        private AutoWidthButton autoWidthButtonQuery;
        private AutoWidthButton autoWidthButtonClone;
        private Label labelDataProvider;
        private FastColoredTextBox fastColoredTextBoxQuery;

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a horizontal split. The top pane has a 53-pixel button row, a 34-pixel provider
        /// label row and the SQL editor filling the rest. The result grid fills the bottom pane.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QueryControl));
            this.splitContainer = new SplitContainer();
            this.tableLayoutPanel = new TableLayoutPanel();
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.autoWidthButtonQuery = new AutoWidthButton();
            this.autoWidthButtonClone = new AutoWidthButton();
            this.labelDataProvider = new Label();
            this.fastColoredTextBoxQuery = new FastColoredTextBox();
            this.dataGridContainerWithToolbar = new DataGridContainerWithToolbar();
            ((ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this.fastColoredTextBoxQuery).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Margin = new Padding(5);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel);
            this.splitContainer.Panel2.Controls.Add(this.dataGridContainerWithToolbar);
            this.splitContainer.Size = new Size(1529, 997);
            this.splitContainer.SplitterDistance = 534;
            this.splitContainer.SplitterWidth = 16;
            this.splitContainer.TabIndex = 0;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel.Controls.Add(this.flowLayoutPanel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.labelDataProvider, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.fastColoredTextBoxQuery, 0, 2);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Margin = new Padding(5);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 53F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new Size(1529, 534);
            this.tableLayoutPanel.TabIndex = 1;
            this.tableLayoutPanel.Paint += new PaintEventHandler(this.tableLayoutPanel_Paint);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel.Controls.Add(this.autoWidthButtonQuery);
            this.flowLayoutPanel.Controls.Add(this.autoWidthButtonClone);
            this.flowLayoutPanel.Location = new Point(5, 5);
            this.flowLayoutPanel.Margin = new Padding(5);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(1519, 43);
            this.flowLayoutPanel.TabIndex = 1;
            // 
            // autoWidthButtonQuery
            // 
            this.autoWidthButtonQuery.FlatStyle = FlatStyle.Flat;
            this.autoWidthButtonQuery.Font = new Font(FontFamily.GenericSansSerif, 10F);
            this.autoWidthButtonQuery.ForeColor = Color.Black;
            this.autoWidthButtonQuery.Location = new Point(5, 5);
            this.autoWidthButtonQuery.Margin = new Padding(5);
            this.autoWidthButtonQuery.Name = "autoWidthButtonQuery";
            this.autoWidthButtonQuery.Size = new Size(118, 38);
            this.autoWidthButtonQuery.TabIndex = 0;
            this.autoWidthButtonQuery.Text = "autoWidthButtonQuery";
            this.autoWidthButtonQuery.UseCompatibleTextRendering = true;
            this.autoWidthButtonQuery.UseVisualStyleBackColor = true;
            this.autoWidthButtonQuery.Click += new EventHandler(this.autoWidthButtonQuery_Click);
            // 
            // autoWidthButtonClone
            // 
            this.autoWidthButtonClone.FlatStyle = FlatStyle.Flat;
            this.autoWidthButtonClone.Font = new Font(FontFamily.GenericSansSerif, 10F);
            this.autoWidthButtonClone.ForeColor = Color.Black;
            this.autoWidthButtonClone.Location = new Point(133, 5);
            this.autoWidthButtonClone.Margin = new Padding(5);
            this.autoWidthButtonClone.Name = "autoWidthButtonClone";
            this.autoWidthButtonClone.Size = new Size(101, 38);
            this.autoWidthButtonClone.TabIndex = 1;
            this.autoWidthButtonClone.Text = "autoWidthButtonClone";
            this.autoWidthButtonClone.UseCompatibleTextRendering = true;
            this.autoWidthButtonClone.UseVisualStyleBackColor = true;
            this.autoWidthButtonClone.Click += new EventHandler(this.autoWidthButtonClone_Click);
            // 
            // labelDataProvider
            // 
            this.labelDataProvider.AutoSize = true;
            this.labelDataProvider.Location = new Point(3, 53);
            this.labelDataProvider.Name = "labelDataProvider";
            this.labelDataProvider.Size = new Size(221, 28);
            this.labelDataProvider.TabIndex = 2;
            this.labelDataProvider.Text = "labelDataProvider";
            // 
            // fastColoredTextBoxQuery
            // 
            this.fastColoredTextBoxQuery.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.fastColoredTextBoxQuery.AutoCompleteBracketsList = new char[] { '(', ')', '{', '}', '[', ']', '"', '"', '\'', '\'' };
            this.fastColoredTextBoxQuery.AutoScrollMinSize = new Size(35, 22);
            this.fastColoredTextBoxQuery.BackBrush = null;
            this.fastColoredTextBoxQuery.CharHeight = 22;
            this.fastColoredTextBoxQuery.CharWidth = 12;
            this.fastColoredTextBoxQuery.Cursor = Cursors.IBeam;
            this.fastColoredTextBoxQuery.DisabledColor = Color.FromArgb(100, 180, 180, 180);
            this.fastColoredTextBoxQuery.Font = new Font(FontFamily.GenericMonospace, 9.75F);
            this.fastColoredTextBoxQuery.IsReplaceMode = false;
            this.fastColoredTextBoxQuery.Language = FastColoredTextBoxNS.Language.SQL;
            this.fastColoredTextBoxQuery.Location = new Point(3, 90);
            this.fastColoredTextBoxQuery.Name = "fastColoredTextBoxQuery";
            this.fastColoredTextBoxQuery.Paddings = new Padding(0);
            this.fastColoredTextBoxQuery.SelectionColor = Color.FromArgb(60, 0, 0, 255);
            this.fastColoredTextBoxQuery.Size = new Size(1523, 441);
            this.fastColoredTextBoxQuery.TabIndex = 3;
            this.fastColoredTextBoxQuery.Zoom = 100;
            // 
            // dataGridContainerWithToolbar
            // 
            this.dataGridContainerWithToolbar.AllowExportCsv = true;
            this.dataGridContainerWithToolbar.AllowExportDataSet = true;
            this.dataGridContainerWithToolbar.AllowExportExcel = true;
            this.dataGridContainerWithToolbar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridContainerWithToolbar.ColumnAutoWidth = false;
            this.dataGridContainerWithToolbar.Font = new Font(FontFamily.GenericSansSerif, 10F);
            this.dataGridContainerWithToolbar.ForeColor = Color.Black;
            this.dataGridContainerWithToolbar.HeaderColor = null;
            this.dataGridContainerWithToolbar.LeftCoord = 0;
            this.dataGridContainerWithToolbar.Location = new Point(0, 0);
            this.dataGridContainerWithToolbar.Margin = new Padding(5, 7, 5, 7);
            this.dataGridContainerWithToolbar.MultiSelect = true;
            this.dataGridContainerWithToolbar.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.dataGridContainerWithToolbar.Name = "dataGridContainerWithToolbar";
            this.dataGridContainerWithToolbar.RowHeight = 20;
            this.dataGridContainerWithToolbar.Size = new Size(1529, 447);
            this.dataGridContainerWithToolbar.TabIndex = 0;
            // 
            // QueryControl
            // 
            this.AutoScaleDimensions = new SizeF(11F, 28F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Font = new Font(FontFamily.GenericSansSerif, 10F);
            this.ForeColor = Color.Black;
            this.Margin = new Padding(5);
            this.Name = "QueryControl";
            this.Size = new Size(1529, 997);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)this.fastColoredTextBoxQuery).EndInit();
            this.ResumeLayout(false);
        }
    }
}
