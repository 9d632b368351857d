/*
 * Lets a user set one nullable boolean column to null, true or false for many rows at once.
 * GetControl builds three grids that list source rows whose field is null, true or false. Dropping
 * rows on a grid, or pressing a set button, runs a statement from BuildUpdateSql, and
 * RefreshDataGrids then queries all three grids again. Keys or typed values reach the SQL through
 * a JoinProviderIqToolkit, whose TempName fills the {0} placeholder. When the destination type
 * differs from the source, missing destination rows are inserted before the update. The set
 * buttons stay disabled until HandleEditingListSelection has supplied a field and a list of items.
 */
using DevExpress.XtraGrid.Views.Grid;
using galvotor.Library.Language;
using galvotor.Library.Orm.TypeInfo;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.Utility.Extensions;
using galvotor.OffSite.Objects.Helpers;
using galvotor.OffSite.ServiceLayer.Helpers;
using galvotor.Storage;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace galvotor.OffSite.UI.Controls
{
    public class BooleanValueEditingControl
    {
        #region Private Fields

        /// <summary>
        /// Shared by every query and update; its context is reset in the constructor and before
        /// each requery.
        /// </summary>
        private IStorage storage = null;

        private OrmTypeInfo sourceOrmTypeInfo;

        /// <summary>
        /// When this differs from sourceOrmTypeInfo, the edited field lives in the destination
        /// table, which points back to the source row. BuildUpdateSql and RefreshDataGrids both
        /// branch on this reference comparison.
        /// </summary>
        private OrmTypeInfo destinationOrmTypeInfo;

        /// <summary>
        /// Row type given to all three grids; the constructor uses DatabaseType and falls back to
        /// ActualType when it is null.
        /// </summary>
        private Type sourceType;

        private string fieldName;

        private string selectedLanguage;

        /// <summary>
        /// The three set buttons are created once with the instance, and only UpdateButtonStates
        /// enables them.
        /// </summary>
        private ThemeableButton buttonSetNotSet = new ThemeableButton();

        private ThemeableButton buttonSetChecked = new ThemeableButton();

        private ThemeableButton buttonSetUnchecked = new ThemeableButton();

        private DataGridContainerWithToolbar dataGridNotSet;

        private DataGridContainerWithToolbar dataGridChecked;

        private DataGridContainerWithToolbar dataGridUnchecked;

        /// <summary>
        /// Rebuilt by every RefreshDataGrids call, one per grid.
        /// </summary>
        private IQueryable dataSourceNotSet = null;

        private IQueryable dataSourceChecked = null;

        private IQueryable dataSourceUnchecked = null;

        /// <summary>
        /// Drop statements, built once in the constructor to match on the source primary key; each
        /// still holds the {0} placeholder.
        /// </summary>
        private string updateSqlNotSet = null;

        private string updateSqlChecked = null;

        private string updateSqlUnchecked = null;

        /// <summary>
        /// Built from the first dropped row collection and reused for later drops; it maps each row
        /// to its primary key values as strings.
        /// </summary>
        private Func<IEnumerable, IEnumerable<string[]>> keySelector = null;

        /// <summary>
        /// Set by HandleEditingListSelection: the source column that the values in listOfItems are
        /// matched against.
        /// </summary>
        private string selectedField;

        private string itemText;

        private List<string> listOfItems;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// The three drag-and-drop update statements are built once here. They keep a literal {0}
        /// that is filled with the name of the temporary keys only when a statement runs.
        /// </summary>
        public BooleanValueEditingControl(IStorage storage,
            OrmTypeInfo sourceOrmTypeInfo,
            OrmTypeInfo destinationOrmTypeInfo,
            string fieldName,
            string selectedLanguage)
        {
            this.SelectedLanguage = selectedLanguage;

            this.storage = storage;
            this.storage.ResetContext();
            this.sourceOrmTypeInfo = sourceOrmTypeInfo;
            this.destinationOrmTypeInfo = destinationOrmTypeInfo;
            this.fieldName = fieldName;
            this.sourceType = sourceOrmTypeInfo.DatabaseType ?? sourceOrmTypeInfo.ActualType;

            // Passing null as sourceFieldName makes BuildUpdateSql match on the source primary
            // key, which is what keySelector produces from dropped rows.
            this.updateSqlNotSet = this.BuildUpdateSql("NULL", null);
            this.updateSqlChecked = this.BuildUpdateSql(true.SqlFormat(), null);
            this.updateSqlUnchecked = this.BuildUpdateSql(false.SqlFormat(), null);
        }

        #endregion Public Constructors

        #region Public Properties

        public string SelectedLanguage
        {
            get { return this.selectedLanguage; }
            set { this.selectedLanguage = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Hosts the control in a maximized modal form and blocks until that form closes.
        /// </summary>
        public void ShowDialog()
        {
            new Form()
            {
                WindowState = FormWindowState.Maximized,
                Controls = { this.GetControl() }
            }.ShowDialog();
        }

        public Control GetControl()
        {
            // The outer panel has a single cell that fills its parent and holds the center panel.
            TableLayoutPanel tableLayoutPanelMain = new TableLayoutPanel
            {
                Anchor = AnchorStyles.None,
                Dock = DockStyle.Fill,
                AutoScroll = true,
                ColumnCount = 1,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent,100f)
                },
                Name = "tableLayoutPanelMain",
                RowCount = 1,
                RowStyles =
                {
                    new RowStyle(SizeType.Percent, 100f)
                }
            };

            // Four equal columns. Rows 0 and 2 are 30 px strips for labels and buttons, and rows 1
            // and 3 split the remaining height evenly between the grids.
            TableLayoutPanel tableLayoutPanelCenter = new TableLayoutPanel
            {
                Anchor = AnchorStyles.None,
                Dock = DockStyle.Fill,
                AutoScroll = true,
                ColumnCount = 4,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 25F),
                    new ColumnStyle(SizeType.Percent, 25F),
                    new ColumnStyle(SizeType.Percent, 25F),
                    new ColumnStyle(SizeType.Percent, 25F),
                },
                Name = "tableLayoutPanelMain",
                RowCount = 4,
                RowStyles =
                {
                    new RowStyle(SizeType.Absolute, 30F),
                    new RowStyle(SizeType.Percent, 50F),
                    new RowStyle(SizeType.Absolute, 30F),
                    new RowStyle(SizeType.Percent, 50F),
                }
            };

            #region DataGrid

            {
                // The three grids share identical settings; only their LeftCoordChanged and
                // DragDrop handlers differ.
                this.dataGridNotSet = new DataGridContainerWithToolbar
                {
                    SelectionMode = DataGridContainer.SelectionModeEnum.CheckBoxRowSelect,
                    MultiSelect = true,
                    MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect,

                    Dock = DockStyle.None,
                    Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom,

                    AllowFilter = true,
                    AutoPopulateColumns = true,
                    ColumnAutoWidth = false,
                    EnableMasterViewMode = true,
                    ShowAutoFilterRow = true,
                    ShowFooter = true,
                    UseEmbeddedNavigator = true,
                };

                // Scrolling one grid horizontally copies its LeftCoord to the other two, so their
                // columns stay aligned.
                this.dataGridNotSet.LeftCoordChanged += this.NotSetGrid_LeftCoordChanged;
            }

            {
                this.dataGridChecked = new DataGridContainerWithToolbar
                {
                    SelectionMode = DataGridContainer.SelectionModeEnum.CheckBoxRowSelect,
                    MultiSelect = true,
                    MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect,

                    Dock = DockStyle.None,
                    Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom,

                    AllowFilter = true,
                    AutoPopulateColumns = true,
                    ColumnAutoWidth = false,
                    EnableMasterViewMode = true,
                    ShowAutoFilterRow = true,
                    ShowFooter = true,
                    UseEmbeddedNavigator = true,
                };

                this.dataGridChecked.LeftCoordChanged += this.CheckedGrid_LeftCoordChanged;
            }

            {
                this.dataGridUnchecked = new DataGridContainerWithToolbar
                {
                    SelectionMode = DataGridContainer.SelectionModeEnum.CheckBoxRowSelect,
                    MultiSelect = true,
                    MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect,

                    Dock = DockStyle.None,
                    Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Bottom,

                    AllowFilter = true,
                    AutoPopulateColumns = true,
                    ColumnAutoWidth = false,
                    EnableMasterViewMode = true,
                    ShowAutoFilterRow = true,
                    ShowFooter = true,
                    UseEmbeddedNavigator = true,
                };

                this.dataGridUnchecked.LeftCoordChanged += this.UncheckedGrid_LeftCoordChanged;
            }

            // The not-set grid spans the full width of row 1. The checked and unchecked grids
            // split row 3 into two halves of two columns each.
            tableLayoutPanelCenter.Controls.Add(this.dataGridNotSet, 0, 1);
            tableLayoutPanelCenter.SetColumnSpan(this.dataGridNotSet, 4);

            tableLayoutPanelCenter.Controls.Add(this.dataGridChecked, 0, 3);
            tableLayoutPanelCenter.SetColumnSpan(this.dataGridChecked, 2);

            tableLayoutPanelCenter.Controls.Add(this.dataGridUnchecked, 2, 3);
            tableLayoutPanelCenter.SetColumnSpan(this.dataGridUnchecked, 2);

            #endregion DataGrid
            #region Labels
            {
                ThemeableLabel labelUnSelected = new ThemeableLabel
                {
                    Text = LanguageManager.GetLanguageItemTranslation<LanguageItems>(LanguageItems => LanguageItems.BooleanValueEditingControlUnSelected).GetString(SelectedLanguage)
                };

                ThemeableLabel labelWhereaboutsUnSet = new ThemeableLabel
                {
                    Text = LanguageManager.GetLanguageItemTranslation<LanguageItems>(LanguageItems => LanguageItems.BooleanValueEditingControlNotSet).GetString(SelectedLanguage)
                };

                ThemeableLabel labelSelected = new ThemeableLabel
                {
                    Text = LanguageManager.GetLanguageItemTranslation<LanguageItems>(LanguageItems => LanguageItems.BooleanValueEditingControlSelected).GetString(SelectedLanguage)
                };

                // Labels sit in column 0 of the top and checked strips and in column 2 for
                // unchecked, next to the set buttons in columns 1 and 3.
                tableLayoutPanelCenter.Controls.Add(labelWhereaboutsUnSet, 0, 0);
                tableLayoutPanelCenter.Controls.Add(labelSelected, 0, 2);
                tableLayoutPanelCenter.Controls.Add(labelUnSelected, 2, 2);
            }

            #endregion Labels
            #region Buttons

            // The manage-items button is sized to its measured text plus 15 px of width and 5 px
            // of height; for example, text measuring 120 by 13 gives a 135 by 18 button.
            ThemeableButton button = new ThemeableButton();
            string buttonText;

            {
                using (var graphics = button.CreateGraphics())
                {
                    buttonText = LanguageManager.GetLanguageItemTranslation<LanguageItems>(LanguageItems => LanguageItems.BooleanValueEditingControlButtonManageManualItems).GetString(SelectedLanguage);

                    SizeF size = graphics.MeasureString(buttonText, button.Font);
                    size.Width += 15;
                    size.Height += 5;
                    button.Size = size.ToSize();
                    button.Text = buttonText;
                }
            }

            button.Click += this.ManageItemsButton_Click;
            tableLayoutPanelCenter.Controls.Add(button, 3, 0);

            // The three set buttons share one text and one size, measured with the manage button's
            // font plus 15 px on each axis.
            buttonText = LanguageManager.GetLanguageItemTranslation<LanguageItems>(LanguageItems => LanguageItems.BooleanValueEditingControlButtonAddManualItems).GetString(SelectedLanguage);

            var textWidthAndHeigth = new SizeF();
            using (var graphics = button.CreateGraphics())
            {
                textWidthAndHeigth = graphics.MeasureString(buttonText, button.Font);
                textWidthAndHeigth.Width += 15;
                textWidthAndHeigth.Height += 15;
            }

            {
                // The set buttons are fields, so each call to GetControl attaches another Click
                // handler to each of them.
                this.buttonSetNotSet.Text = buttonText;
                this.buttonSetNotSet.Size = textWidthAndHeigth.ToSize();
                this.buttonSetNotSet.Click += this.NotSetButton_Click;
            }

            {
                this.buttonSetChecked.Text = buttonText;
                this.buttonSetChecked.Size = textWidthAndHeigth.ToSize();
                this.buttonSetChecked.Click += this.CheckedButton_Click;
            }

            {
                this.buttonSetUnchecked.Text = buttonText;
                this.buttonSetUnchecked.Size = textWidthAndHeigth.ToSize();
                this.buttonSetUnchecked.Click += this.UncheckedButton_Click;
            }

            // Dropping selected rows on a grid sets the field of those rows to the value that grid
            // lists.
            this.dataGridNotSet.AllowDrop = true;
            this.dataGridChecked.AllowDrop = true;
            this.dataGridUnchecked.AllowDrop = true;

            this.dataGridNotSet.DragDrop += this.NotSetGrid_DragDrop;

            this.dataGridChecked.DragDrop += this.CheckedGrid_DragDrop;

            this.dataGridUnchecked.DragDrop += this.UncheckedGrid_DragDrop;

            tableLayoutPanelCenter.Controls.Add(buttonSetNotSet, 1, 0);
            tableLayoutPanelCenter.Controls.Add(buttonSetChecked, 1, 2);
            tableLayoutPanelCenter.Controls.Add(buttonSetUnchecked, 3, 2);

            #endregion Buttons

            // The grids are filled before the panel is returned, and UpdateButtonStates then
            // disables the set buttons until a field and items are chosen.
            this.RefreshDataGrids();

            tableLayoutPanelMain.Controls.Add(tableLayoutPanelCenter, 0, 0);
            this.UpdateButtonStates();

            return tableLayoutPanelMain;
        }

        /// <summary>
        /// Opens the list dialog seeded with the current field and item text. On OK, the field,
        /// text and items are all replaced; on any other result the previous values stay. Button
        /// states are refreshed in both cases.
        /// </summary>
        public void HandleEditingListSelection()
        {
            var editingList = new frmBooleanValueEditingList(this.sourceType, this.selectedField, this.itemText);
            if (editingList.ShowDialog() == DialogResult.OK)
            {
                this.selectedField = editingList.GetSelectedField();
                this.itemText = editingList.GetItemText();
                this.listOfItems = editingList.GetListOfItems();
            }

            this.UpdateButtonStates();
        }

        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Resets the storage context and rebuilds all three filtered queries, so rows changed by
        /// an update move from one grid to another.
        /// </summary>
        private void RefreshDataGrids()
        {
            storage.ResetContext();
            // When destination differs from source, the filter uses the alias g1_0 of the joined
            // destination; otherwise the filter is a System.Linq.Dynamic expression on the field.
            if (sourceOrmTypeInfo != destinationOrmTypeInfo)
            {
                dataSourceNotSet = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, "[g1_0].[" + fieldName + "] IS NULL");
                dataSourceChecked = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, "[g1_0].[" + fieldName + "] = " + true.SqlFormat());
                dataSourceUnchecked = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, "[g1_0].[" + fieldName + "] = " + false.SqlFormat());
            }
            else
            {
                dataSourceNotSet = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, fieldName + " == null");
                dataSourceChecked = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, fieldName + " == true");
                dataSourceUnchecked = this.sourceOrmTypeInfo.GetIQueryableDataSourceFromOrmTypeInfo(storage, fieldName + " == false");
            }

            // Each grid gets the same row type and OrmTypeInfo; only the filter differs.
            this.dataGridNotSet.SetDataSource(this.sourceType, dataSourceNotSet, sourceOrmTypeInfo);
            this.dataGridChecked.SetDataSource(this.sourceType, dataSourceChecked, sourceOrmTypeInfo);
            this.dataGridUnchecked.SetDataSource(this.sourceType, dataSourceUnchecked, sourceOrmTypeInfo);
        }

        /// <summary>
        /// Runs one prebuilt drop statement. FlattenAndCommify turns each row's key array into one
        /// string, and the strings go to a JoinProviderIqToolkit whose TempName replaces {0}. The
        /// statement runs inside the using block while the provider is alive, within a session
        /// transaction; on failure it is rolled back and the exception is rethrown.
        /// </summary>
        private void ExecuteUpdate(IEnumerable<string[]> keys, string sql)
        {
            try
            {

                storage.Session().BeginTransaction();

                using (var module = new JoinProviderIqToolkit(keys.Select(key => key.FlattenAndCommify()), storage))
                    { storage.ExecuteNonQuery(string.Format(sql, module.TempName)); }
            }
            catch
            {
                storage.Session().RollBackTransaction();
                throw;
            }
            finally
            {
                storage.Session().CommitTransaction();
            }
        }

        /// <summary>
        /// Builds SQL that writes value into fieldName of the destination table for every source
        /// row whose matchFieldName column appears among the JoinKey values stored under TempName
        /// '{0}' in TempOffSiteJoin. keyFieldName is the destination column that points to the
        /// source row: the single field of the foreign key chosen by IsExtendedFromForeignKey, or
        /// the destination primary key when both types are the same.
        /// </summary>
        private string BuildUpdateSql(string value, string sourceFieldName)
        {
            string keyFieldName; if (this.sourceOrmTypeInfo != this.destinationOrmTypeInfo) keyFieldName = this.destinationOrmTypeInfo.ForeignKeys.Where(this.IsExtendedFromForeignKey).FirstOrDefault().Fields.Single().FieldName; else keyFieldName = this.destinationOrmTypeInfo.PrimaryKey.Fields.Single().FieldName;
            string matchFieldName = sourceFieldName;
            // A null or blank sourceFieldName means matching on the source primary key.
            if (string.IsNullOrWhiteSpace(matchFieldName))
            {
                matchFieldName = this.sourceOrmTypeInfo.PrimaryKey.Fields.Single().FieldName;
            }
            string sql, updateSql, insertSelectSql;
            // Example: source S with key Id, destination D with key DId and link column SId gives
            // "INSERT INTO [D] ([DId], [SId]) SELECT NEWID(), V.[Id] FROM [S] AS V WHERE V.[Id] IN
            // (...) AND NOT EXISTS (SELECT [SId] FROM [D] WHERE [SId] = V.[Id])". Each matched
            // source row without a destination row gets one with a new id.
            string insertSql = "INSERT INTO [" + destinationOrmTypeInfo.TableName + "] ([" + destinationOrmTypeInfo.PrimaryKey.Fields.Single().FieldName + "], [" + keyFieldName + "]) ";
            insertSelectSql = "SELECT NEWID(), V.[" + sourceOrmTypeInfo.PrimaryKey.Fields.Single().FieldName;
            insertSelectSql = insertSelectSql + "] FROM [" + sourceOrmTypeInfo.TableName + "] AS V WHERE V.[" + matchFieldName + "] IN (SELECT [JoinKey] FROM [TempOffSiteJoin] WHERE [TempName] = '{0}')";
            insertSelectSql = insertSelectSql + " AND NOT EXISTS (SELECT [" + keyFieldName + "] FROM [" + destinationOrmTypeInfo.TableName + "] WHERE [" + keyFieldName + "] = V.[" + sourceOrmTypeInfo.PrimaryKey.Fields.First().FieldName + "])";
            // Example, same table T with key Id and field Flag: "UPDATE [T] SET [Flag] = <value>
            // FROM [T] AS V WHERE V.[Id] IN (SELECT [JoinKey] FROM [TempOffSiteJoin] WHERE
            // [TempName] = '{0}') AND V.[Id] = [T].[Id]; ".
            updateSql = "UPDATE [" + destinationOrmTypeInfo.TableName + "] SET [" + this.fieldName + "] = " + value + " FROM [" + sourceOrmTypeInfo.TableName + "] AS V WHERE V.[" + matchFieldName + "] IN (SELECT [JoinKey] FROM [TempOffSiteJoin] WHERE [TempName] = '{0}') AND V.[" + sourceOrmTypeInfo.PrimaryKey.Fields.Single().FieldName + "] = [" + destinationOrmTypeInfo.TableName + "].[" + keyFieldName + "]";
            // Only the cross-table case needs the INSERT. The UPDATE joins on keyFieldName, so a
            // source row with no destination row would otherwise not be updated.
            if (this.sourceOrmTypeInfo != this.destinationOrmTypeInfo)
            {
                sql = insertSql + insertSelectSql + "; " + updateSql + "; ";
            }
            else
            {
                sql = updateSql + "; ";
            }
            return sql;
        }

        private void ManageItemsButton_Click(object sender, EventArgs e)
        {
            this.HandleEditingListSelection();
        }

        /// <summary>
        /// Each set button applies its own value to listOfItems, matched on selectedField.
        /// </summary>
        private void UncheckedButton_Click(object sender, EventArgs e)
        {
            this.UpdateItems(this.listOfItems, false.SqlFormat());
        }

        private void CheckedButton_Click(object sender, EventArgs e)
        {
            this.UpdateItems(this.listOfItems, true.SqlFormat());
        }

        private void NotSetButton_Click(object sender, EventArgs e)
        {
            this.UpdateItems(this.listOfItems, "NULL");
        }

        /// <summary>
        /// Unlike drops, this builds a fresh statement that matches on selectedField, so the items
        /// are values of that column and not necessarily keys. The transaction handling matches
        /// ExecuteUpdate, and the grids are queried again only when no exception escapes.
        /// </summary>
        private void UpdateItems(IEnumerable<string> items, string value)
        {
            string sql = this.BuildUpdateSql(value, this.selectedField);
            try
            {
                storage.Session().BeginTransaction();

                using (var module = new JoinProviderIqToolkit(items, storage))
                    { storage.ExecuteNonQuery(string.Format(sql, module.TempName)); }
            }
            catch
            {
                storage.Session().RollBackTransaction();
                throw;
            }
            finally
            {
                storage.Session().CommitTransaction();
            }

            this.RefreshDataGrids();
        }

        /// <summary>
        /// Copies the sender view's horizontal scroll position to the given grids; it does nothing
        /// unless the sender is a GridView.
        /// </summary>
        private void SynchronizeLeftCoord(object sender, EventArgs e, params DataGridContainerWithToolbar[] grids)
        {
            if (sender is GridView && grids != null)
            {
                var gridView = sender as GridView;

                foreach (var grid in grids)
                {
                    grid.LeftCoord = gridView.LeftCoord;
                }
            }
        }

        /// <summary>
        /// Runs ApplyDroppedRows on the UI thread, going through Invoke when called from another
        /// thread; passing no value selects the NULL statement.
        /// </summary>
        private void NotSetGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (this.dataGridNotSet.InvokeRequired)
            {
                this.dataGridNotSet.Invoke(new MethodInvoker(delegate
                {
                    this.ApplyDroppedRows(sender, e.Data);
                }));
            }
            else
            {
                this.ApplyDroppedRows(sender, e.Data);
            }
        }

        private void CheckedGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (this.dataGridNotSet.InvokeRequired)
            {
                this.dataGridNotSet.Invoke(new MethodInvoker(delegate
                {
                    this.ApplyDroppedRows(sender, e.Data, true);
                }));
            }
            else
            {
                this.ApplyDroppedRows(sender, e.Data, true);
            }
        }

        private void UncheckedGrid_DragDrop(object sender, DragEventArgs e)
        {
            if (this.dataGridNotSet.InvokeRequired)
            {
                this.dataGridNotSet.Invoke(new MethodInvoker(delegate
                {
                    this.ApplyDroppedRows(sender, e.Data, false);
                }));
            }
            else
            {
                this.ApplyDroppedRows(sender, e.Data, false);
            }
        }

        /// <summary>
        /// Takes the runtime type of the first row and looks up one property per source primary key
        /// field by name. The selector returns one string array per row in primary key order, with
        /// null for a null key value. Later drops reuse these PropertyInfo objects, so every
        /// dropped row must share that first row's type.
        /// </summary>
        private void BuildKeySelector(object rows)
        {
            var collection = (IEnumerable)rows;

            System.Type itemType = null;
            foreach (var item in collection)
            {
                itemType = item.GetType();
                break;
            }

            int primaryKeyFieldsCount = this.sourceOrmTypeInfo.PrimaryKey.Fields.Count();

            List<PropertyInfo> list = new List<PropertyInfo>();
            // GetProperty returns null for a name the row type lacks, and the selector would then
            // throw when it reads that key.
            foreach (var field in this.sourceOrmTypeInfo.PrimaryKey.Fields)
            { list.Add(itemType.GetProperty(field.FieldName)); };


            keySelector =
                items =>
                {
                    List<string[]> result = new List<string[]>();

                    foreach (var item in items)
                    {
                        string[] itemKeys = new string[primaryKeyFieldsCount];

                        for (var index = 0; index < list.Count; index++)
                        {
                            var keyProperty = list[index];
                            itemKeys[index] = keyProperty.GetValue(item)?.ToString();
                        }

                        result.Add(itemKeys);
                    }

                    return result;
                };
        }

        /// <summary>
        /// Only a DataObject carrying a SelectedRowCollection triggers an update: null selects the
        /// not-set statement, true the checked one and false the unchecked one. The grids are
        /// queried again for any DataObject, even one without rows.
        /// </summary>
        private void ApplyDroppedRows(object sender, object data, bool? value = null)
        {
            if (data is DataObject dataObject)
            {
                var rows = (SelectedRowCollection)dataObject.GetData(typeof(SelectedRowCollection));
                if (rows != null)
                {
                    if (this.keySelector == null)
                    { this.BuildKeySelector(rows); }

                    if (value == null)
                    { this.ExecuteUpdate(this.keySelector(rows), this.updateSqlNotSet); }
                    else if (value == true)
                    { this.ExecuteUpdate(this.keySelector(rows), this.updateSqlChecked); }
                    else
                    { this.ExecuteUpdate(this.keySelector(rows), this.updateSqlUnchecked); }
                }

                this.RefreshDataGrids();
            }
        }

        /// <summary>
        /// Chooses the destination foreign key that BuildUpdateSql uses as keyFieldName when the
        /// source and destination types differ.
        /// </summary>
        private bool IsExtendedFromForeignKey(ForeignKeyInfo foreignKey)
        {
            return foreignKey.MyField == this.destinationOrmTypeInfo.ExtendedFromTypePropertyName;
        }

        /// <summary>
        /// The set buttons are enabled only with a non-empty listOfItems and a non-blank
        /// selectedField, so they cannot start UpdateItems without a match column.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (this.listOfItems != null && this.listOfItems.Any<string>() && !string.IsNullOrWhiteSpace(this.selectedField))
            {
                this.buttonSetNotSet.Enabled = true;
                this.buttonSetChecked.Enabled = true;
                this.buttonSetUnchecked.Enabled = true;
            }
            else
            {
                this.buttonSetNotSet.Enabled = false;
                this.buttonSetChecked.Enabled = false;
                this.buttonSetUnchecked.Enabled = false;
            }
        }

        /// <summary>
        /// Each grid's handler passes the other two grids as targets.
        /// </summary>
        private void NotSetGrid_LeftCoordChanged(object sender, EventArgs e)
        {
            this.SynchronizeLeftCoord(sender, e, this.dataGridChecked, this.dataGridUnchecked);
        }

        private void CheckedGrid_LeftCoordChanged(object sender, EventArgs e)
        {
            this.SynchronizeLeftCoord(sender, e, this.dataGridNotSet, this.dataGridUnchecked);
        }

        private void UncheckedGrid_LeftCoordChanged(object sender, EventArgs e)
        {
            this.SynchronizeLeftCoord(sender, e, this.dataGridNotSet, this.dataGridChecked);
        }
        #endregion Private Methods


    }
}
