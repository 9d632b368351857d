/*
 * Places a DataGridContainer grid under a toolbar strip of add, delete, export and layout-selector
 * controls, plus buttons the caller supplies, and passes many grid settings and events through as
 * its own. Toolbar clicks go through one dispatcher, which raises the cancellable RowCreating,
 * RowsDeleting or RowEditing event before it changes the grid's bound list. An optional
 * ICustomEditForm can create or edit rows. The Allow* and ShowLayoutSelector setters show or hide
 * their toolbar controls, and the strip collapses to zero height when none of its controls is
 * visible. Replacing the GridView detaches the grid handlers and then attaches them again.
 */
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;

public class DataGridContainerWithToolbar : ThemeableUserControlBase
{
    /// <summary>
    /// The built-in toolbar controls are created in AddToolbarAssets, which the constructor calls.
    /// The Allow* setters write to them, so those setters need the constructor to have finished.
    /// </summary>
    private AutoWidthButton _addButton;
    private AutoWidthButton _deleteButton;
    private AutoWidthButton _exportXlsxButton;
    private AutoWidthButton _exportCsvButton;
    private AutoWidthButton _exportDataSetButton;
    private GridViewSelector _layoutSelector;
    private LanguageItems _language;
    private ButtonCollection _toolbarButtons;
    private bool _allowAddRows;
    private bool _allowDeleteRows;
    private bool _allowEditRows;
    private bool _allowExportExcel;
    private bool _allowExportCsv;
    private bool _allowExportDataSet;
    private bool _showLayoutSelector;
    /// <summary>
    /// Designer container that Dispose releases when it is not null.
    /// </summary>
    private IContainer components;
    private TableLayoutPanel TableLayoutPanelBase;
    private DataGridContainer DataGridContainer;
    private FlowLayoutPanel FlowLayoutPanelButtons;
    /// <summary>
    /// Field name of the edit button column. It is compared with clicked row-button field names and
    /// with hit-tested column names to recognise the edit column. It is only used as a key and is
    /// never shown.
    /// </summary>
    private readonly string EditRowFieldName = "&̌̋̊̌&";
    /// <summary>
    /// The toolbar's own controls. ToolbarButtonsOnListChanged keeps every control listed here and
    /// removes every other control from the button panel.
    /// </summary>
    private readonly List<Control> _buttonControls = new List<Control>();

    public DataGridContainerWithToolbar()
    {
        // InitializeComponent creates DataGridContainer and the button panel, so it must run
        // before every later step, since each of them touches those controls.
        InitializeComponent();
        AddEvents();
        // The buttons must exist before UpdateLanguage writes their texts. That call replaces the
        // placeholder texts given in AddToolbarAssets.
        AddToolbarAssets();
        UpdateLanguage();
        // Visibility of child controls depends on whether this control is visible, so the toolbar
        // height is worked out again each time visibility changes.
        VisibleChanged += DataGridContainerWithToolbar_VisibleChanged;
        DataGridContainer.DragDrop += DataGridContainerOnDragDrop;
        DataGridContainer.LeftCoordChanged += DataGridContainerOnLeftCoordChanged;
    }

    public event EventHandler SelectionChanged;

    public event EventHandler<RowsDeletingEventArgs> RowsDeleting;

    /// <summary>
    /// Raised when Add is clicked, with NewRow set to null. A handler may set Cancel, or may supply
    /// an object in NewRow. If NewRow is still null, the custom edit form creates the row.
    /// </summary>
    public event EventHandler<RowCreatingEventArgs> RowCreating;

    /// <summary>
    /// Raised after a new row has been added to the bound list, with NewRow set to that row.
    /// </summary>
    public event EventHandler<RowCreatingEventArgs> RowCreated;

    /// <summary>
    /// Raised before the custom edit form is shown. Row is null when a new row is to be created.
    /// </summary>
    public event EventHandler<RowEditingEventArgs> RowEditing;

    public event EventHandler<RowEventArgs> RowDoubleClick;

    /// <summary>
    /// Raised after the custom edit form has run, whether or not it created or changed a row. It is
    /// not raised when RowEditing was cancelled or no CustomEditForm is set.
    /// </summary>
    public event EventHandler AfterCustomEditForm;

    public event EventHandler LeftCoordChanged;

    /// <summary>
    ///     Gets or sets the value used to horizontally scroll the grid.
    /// </summary>
    /// <value></value>
    /// <remarks>
    ///     Gets or sets the value used to horizontally scroll the grid.
    /// </remarks>
    public int LeftCoord
    {
        get => DataGridContainer.LeftCoord;
        set => DataGridContainer.LeftCoord = value;
    }

    /// <summary>
    ///     Triggers the on left coord changed event.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="fallThrough">if set to <c>true</c> [fall through].</param>
    /// <remarks>
    ///     Triggers the on left coord changed event.
    /// </remarks>
    public void DoLeftCoordChanged(int value, bool fallThrough = false)
    {
        try
        {
            // When fallThrough is false, this control's own handler is detached while the value is
            // pushed to the grid, so the change is not raised again as this control's
            // LeftCoordChanged. When fallThrough is true, the event passes through to subscribers.
            if (!fallThrough) DataGridContainer.LeftCoordChanged -= DataGridContainerOnLeftCoordChanged;
            DataGridContainer.DoLeftCoordChanged(value);
        }
        finally
        {
            // The finally block attaches the handler again even if the grid call throws. Without
            // it, this control would stop forwarding scroll changes.
            if (!fallThrough) DataGridContainer.LeftCoordChanged += DataGridContainerOnLeftCoordChanged;
        }
    }

    private void DataGridContainerOnLeftCoordChanged(object sender, EventArgs e)
    {
        // Passes on the inner grid's sender rather than this control.
        LeftCoordChanged?.Invoke(sender, e);
    }

    private void DataGridContainerOnDragDrop(object sender, DragEventArgs e)
    {
        // Drag-and-drop is enabled on the inner grid through AllowDrop, so its drops are raised
        // again as this control's DragDrop.
        OnDragDrop(e);
    }

    private void DataGridContainerWithToolbar_VisibleChanged(object sender, EventArgs e)
    {
        UpdateToolbarVisibility();
    }

    public event EventHandler<RowButtonEventArgs> RowButtonClick
    {
        // Subscribers are attached straight to the inner grid. The sender they receive is
        // therefore the grid, and they also see clicks on the edit column.
        add => DataGridContainer.RowButtonClick += value;
        remove => DataGridContainer.RowButtonClick -= value;
    }

    public event EventHandler<ButtonShowingEventArgs> ButtonShowing
    {
        add => DataGridContainer.ButtonShowing += value;
        remove => DataGridContainer.ButtonShowing -= value;
    }

    public override bool AllowDrop
    {
        get => DataGridContainer.AllowDrop;
        set => DataGridContainer.AllowDrop = value;
    }

    public ButtonCollection ToolbarButtons
    {
        get
        {
            // The collection is created on first access, so its three handlers are attached only
            // once. Added buttons go into the panel and removed buttons come out of it.
            if (_toolbarButtons is null)
            {
                _toolbarButtons = new ButtonCollection();
                _toolbarButtons.ButtonAdded += (o, e) => AddButton(e.Button);
                _toolbarButtons.ButtonRemoved += (o, e) => RemoveButton(e.Button);
                _toolbarButtons.ListChanged += ToolbarButtonsOnListChanged;
            }

            return _toolbarButtons;
        }
    }

    public bool MultiSelect
    {
        get => DataGridContainer.MultiSelect;
        set => DataGridContainer.MultiSelect = value;
    }

    public GridMultiSelectMode MultiSelectMode
    {
        get => DataGridContainer.MultiSelectMode;
        set => DataGridContainer.MultiSelectMode = value;
    }

    public Color? HeaderColor
    {
        get => DataGridContainer.HeaderColor;
        set => DataGridContainer.HeaderColor = value;
    }

    public SelectedRowCollection SelectedRows => DataGridContainer.SelectedRows;

    /// <summary>
    /// When this is null, the Edit button and an Add with no supplied row do nothing past raising
    /// RowEditing.
    /// </summary>
    [DefaultValue(null)]
    public ICustomEditForm CustomEditForm { get; set; }

    [DefaultValue(false)]
    public bool AllowAddRows
    {
        get => _allowAddRows;
        set
        {
            _allowAddRows = value;
            // Only the button's visibility changes here. The toolbar height is worked out again on
            // the next SetDataSource call or the next VisibleChanged.
            _addButton.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool AllowDeleteRows
    {
        get => _allowDeleteRows;
        set
        {
            _allowDeleteRows = value;
            _deleteButton.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool AllowEditRows
    {
        get => _allowEditRows;
        set
        {
            _allowEditRows = value;
            // Adds or removes the edit button column in the current grid view.
            UpdateRowButton();
        }
    }

    [DefaultValue(false)]
    public bool AllowExportExcel
    {
        get => _allowExportExcel;
        set
        {
            _allowExportExcel = value;
            _exportXlsxButton.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool AllowExportCsv
    {
        get => _allowExportCsv;
        set
        {
            _allowExportCsv = value;
            _exportCsvButton.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool AllowExportDataSet
    {
        get => _allowExportDataSet;
        set
        {
            _allowExportDataSet = value;
            _exportDataSetButton.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool AllowFilter
    {
        get => DataGridContainer.AllowFilter;
        set => DataGridContainer.AllowFilter = value;
    }

    [DefaultValue(false)]
    public bool EnableMasterViewMode
    {
        get => DataGridContainer.EnableMasterViewMode;
        set => DataGridContainer.EnableMasterViewMode = value;
    }

    [DefaultValue(false)]
    public bool ShowLayoutSelector
    {
        get => _showLayoutSelector;
        set
        {
            _showLayoutSelector = value;
            _layoutSelector.Visible = value;
        }
    }

    [DefaultValue(false)]
    public bool ShowFooter
    {
        get => DataGridContainer.ShowFooter;
        set => DataGridContainer.ShowFooter = value;
    }

    [DefaultValue(false)]
    public bool ShowGroupPanel
    {
        get => DataGridContainer.ShowGroupPanel;
        set => DataGridContainer.ShowGroupPanel = value;
    }

    [DefaultValue(DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never)]
    public DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode ShowFilterPanelMode
    {
        get => DataGridContainer.ShowFilterPanelMode;
        set => DataGridContainer.ShowFilterPanelMode = value;
    }

    [DefaultValue(true)]
    public bool ColumnAutoWidth
    {
        get => DataGridContainer.ColumnAutoWidth;
        set => DataGridContainer.ColumnAutoWidth = value;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public GridView GridView
    {
        get => DataGridContainer.GetGridView();
        set
        {
            // Handlers are detached before SetGridView, because RemoveGridEvents removes RowStyle
            // from the view that is current at that moment. AddEvents then attaches them to the
            // new view and adds the edit column to it again if AllowEditRows is set.
            RemoveGridEvents();
            DataGridContainer.SetGridView(value);
            AddEvents();
        }
    }

    [DefaultValue(0)]
    public int GridBorderWidth
    {
        get => DataGridContainer.BorderWidth;
        set => DataGridContainer.BorderWidth = value;
    }

    [DefaultValue(32)]
    public int RowHeight
    {
        get => DataGridContainer.RowHeight;
        set => DataGridContainer.RowHeight = value;
    }

    [DefaultValue(false)]
    public bool ShowAutoFilterRow
    {
        get => DataGridContainer.ShowAutoFilterRow;
        set => DataGridContainer.ShowAutoFilterRow = value;
    }

    [DefaultValue(false)]
    public bool UseEmbeddedNavigator
    {
        // Reads and writes go to the GridControl that holds the current view, not to the wrapper.
        get => DataGridContainer.GetGridView().GridControl.UseEmbeddedNavigator;
        set => DataGridContainer.GetGridView().GridControl.UseEmbeddedNavigator = value;
    }

    [DefaultValue(true)]
    public bool AutoPopulateColumns
    {
        get => DataGridContainer.GetGridView().OptionsBehavior.AutoPopulateColumns;
        set => DataGridContainer.GetGridView().OptionsBehavior.AutoPopulateColumns = value;
    }

    [DefaultValue(DataGridContainer.SelectionModeEnum.SingleRow)]
    public DataGridContainer.SelectionModeEnum SelectionMode
    {
        get => DataGridContainer.SelectionMode;
        set
        {
            DataGridContainer.SelectionMode = value;
            // The row indicator column is shown only in MultiRow mode. Switching to SingleRow
            // hides it again.
            DataGridContainer.GetGridView().OptionsView.ShowIndicator =
                DataGridContainer.SelectionMode == DataGridContainer.SelectionModeEnum.MultiRow;
        }
    }

    public void SetDataSource<T>(IEnumerable<T> dataSource)
    {
        DataGridContainer.SetDataSource(dataSource);

        // Layouts are refreshed after the source is bound, so that the selector matches the new
        // columns. The toolbar height is then worked out again.
        _layoutSelector.RefreshLayouts();
        UpdateToolbarVisibility();
    }

    public void SetDataSource(System.Data.DataTable dataSource)
    {
        DataGridContainer.SetDataSource(dataSource);

        _layoutSelector.RefreshLayouts();
        UpdateToolbarVisibility();
    }

    public virtual void SetDataSource(Type datasourceType, object dataSource, Orm.TypeInfo.OrmTypeInfo ormTypeInfo)
    {
        DataGridContainer.SetDataSource(datasourceType, dataSource, ormTypeInfo);

        _layoutSelector.RefreshLayouts();
        UpdateToolbarVisibility();
    }

    public void SetRowButtonColumn(string fieldName, Image image, string caption = null)
    {
        DataGridContainer.SetRowButtonColumn(fieldName, image, caption);
    }

    public void RemoveButtonColumn(string fieldName)
    {
        DataGridContainer.RemoveButtonColumn(fieldName);
    }

    protected override void SetTheme(ITheme theme)
    {
        base.SetTheme(theme);

        // Each resource image is cloned before its colours are converted, so the converter gets a
        // copy rather than the loaded image. UpdateWidth then resizes the button for the new
        // image.
        var addImage = (Properties.Resources.LoadCreateImage().Clone() as Image)!;
        _addButton.Image = ThemeSetter.ConvertImageColors(addImage, Theme);
        _addButton.UpdateWidth();

        var deleteImage = (Properties.Resources.LoadDeleteImage().Clone() as Image)!;
        _deleteButton.Image = ThemeSetter.ConvertImageColors(deleteImage, Theme);
        _deleteButton.UpdateWidth();

        var exportXlsxImage = (Properties.Resources.LoadExcelExportImage().Clone() as Image)!;
        _exportXlsxButton.Image = ThemeSetter.ConvertImageColors(exportXlsxImage, Theme);
        _exportXlsxButton.UpdateWidth();

        var exportCsvImage = (Properties.Resources.LoadCsvExportImage().Clone() as Image)!;
        _exportCsvButton.Image = ThemeSetter.ConvertImageColors(exportCsvImage, Theme);
        _exportCsvButton.UpdateWidth();

        // The DataSet export button uses the same Excel image as the Excel export button.
        var exportDataSetImage = (Properties.Resources.LoadExcelExportImage().Clone() as Image)!;
        _exportDataSetButton.Image = ThemeSetter.ConvertImageColors(exportDataSetImage, Theme);
        _exportDataSetButton.UpdateWidth();
    }

    protected override void UpdateLanguage()
    {
        base.UpdateLanguage();
        // Loads the text set for the selected language and then applies it to the five buttons. It
        // runs after AddToolbarAssets, which the constructor makes sure of.
        _language = LanguageManager.Language<LanguageItems>(SelectedLanguage);

        _addButton.Text = _language.DataGridContainerWithToolbarButtonCreateText;
        _deleteButton.Text = _language.DataGridContainerWithToolbarButtonDeleteText;
        _exportXlsxButton.Text = _language.DataGridContainerWithToolbarButtonExportExcelText;
        _exportCsvButton.Text = _language.DataGridContainerWithToolbarButtonExportCsvText;
        _exportDataSetButton.Text = _language.DataGridContainerWithToolbarButtonExportDataSetText;
    }

    /// <summary>
    ///     Adds the toolbar assets.
    /// </summary>
    /// <remarks>
    ///     Adds the toolbar assets.
    /// </remarks>
    private void AddToolbarAssets()
    {
        // The Allow* fields are still false here, so these buttons and the selector start hidden.
        // Their German texts are replaced by UpdateLanguage.
        _addButton = CreateAndAddToolbarButton("Daten hinzufügen", AllowAddRows);
        _deleteButton = CreateAndAddToolbarButton("Daten löschen", AllowDeleteRows);
        _exportXlsxButton = CreateAndAddToolbarButton("Nach Excel exportieren", AllowExportExcel);
        _exportCsvButton = CreateAndAddToolbarButton("Nach CSV exportieren", AllowExportCsv);
        _exportDataSetButton = CreateAndAddToolbarButton("Nach DataSet exportieren", AllowExportDataSet);
        // The selector is only created here, not added to the panel, so the next line adds it.
        _layoutSelector = GetAndAddLayoutSelector(ShowLayoutSelector);
        FlowLayoutPanelButtons.Controls.Add(_layoutSelector);

        // Records the built-in controls so that ToolbarButtonsOnListChanged never removes them.
        _buttonControls.Add(_addButton);
        _buttonControls.Add(_deleteButton);
        _buttonControls.Add(_exportXlsxButton);
        _buttonControls.Add(_exportCsvButton);
        _buttonControls.Add(_exportDataSetButton);
        _buttonControls.Add(_layoutSelector);

        UpdateToolbarVisibility();
    }

    /// <summary>
    ///     Updates the toolbar visibility.
    /// </summary>
    /// <remarks>
    ///     Updates the toolbar visibility.
    /// </remarks>
    private void UpdateToolbarVisibility()
    {
        // Control.Visible returns false for a child whose parent is hidden. While this control is
        // hidden the strip therefore gets height 0, and it is worked out again on VisibleChanged.
        // For example, if only Delete is visible, the height is 36.
        var anyVisible = FlowLayoutPanelButtons.Controls.OfType<Control>().Any(c => c.Visible);
        FlowLayoutPanelButtons.Height = anyVisible ? 36 : 0;
    }

    /// <summary>
    ///     Creates the and add toolbar button.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    /// <param name="clickEvent">The click event.</param>
    /// <returns>AutoWidthButton.</returns>
    /// <remarks>
    ///     Creates the and add toolbar button.
    /// </remarks>
    public AutoWidthButton CreateAndAddToolbarButton(string text, bool visible, EventHandler clickEvent = null)
    {
        // Buttons added here are not recorded in _buttonControls, so a ListChanged on
        // ToolbarButtons removes them from the panel along with the other caller-supplied buttons.
        var button = CreateToolbarButton(text, visible, clickEvent);

        FlowLayoutPanelButtons.Controls.Add(button);

        return button;
    }

    /// <summary>
    ///     Creates the toolbar button.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    /// <param name="clickEvent">The click event.</param>
    /// <returns>AutoWidthButton.</returns>
    /// <remarks>
    ///     Creates the toolbar button.
    /// </remarks>
    private AutoWidthButton CreateToolbarButton(string text, bool visible, EventHandler clickEvent)
    {
        var button = new AutoWidthButton
        {
            ImageAlign = ContentAlignment.MiddleLeft,
            TextImageRelation = TextImageRelation.ImageBeforeText,
            Text = text,
            Visible = visible,
            Height = 26
        };
        // Without a handler, the shared ButtonClicked dispatcher is used. It only acts on the five
        // built-in buttons, so a caller button added without a handler does nothing when clicked.
        if (clickEvent == null)
            button.Click += ButtonClicked;
        else
            button.Click += clickEvent;

        return button;
    }

    private GridViewSelector GetAndAddLayoutSelector(bool visible)
    {
        var selector = new GridViewSelector(DataGridContainer)
        {
            Width = 500,
            Height = 26,
            Margin = new Padding(3),
            Visible = visible
        };

        return selector;
    }

    private void ButtonClicked(object sender, EventArgs e)
    {
        // The action is chosen by comparing the sender with each built-in button reference. A
        // click that matches none of them does nothing.
        if (sender == _addButton)
            AddRowToDataSource();
        else if (sender == _deleteButton)
            DeleteSelectedRows();
        else if (sender == _exportXlsxButton)
            DataGridContainer.ExportToXlsFile();
        else if (sender == _exportCsvButton)
            DataGridContainer.ExportToCsvFile();
        else if (sender == _exportDataSetButton)
            DataGridContainer.ExportToDataSet();
    }

    /// <summary>
    ///     Deletes the selected rows.
    /// </summary>
    /// <remarks>
    ///     Deletes the selected rows.
    /// </remarks>
    private void DeleteSelectedRows()
    {
        // Handlers get the live SelectedRows collection and can set Cancel to keep every row.
        var deletingArgs = new RowsDeletingEventArgs(SelectedRows);
        RowsDeleting?.Invoke(this, deletingArgs);

        if (!deletingArgs.Cancel)
        {
            // Each pass deletes the first selected row. DeleteRow always removes that row from
            // SelectedRows, even when the row is not found in the view, and this is what lets the
            // loop reach an empty collection.
            var row = SelectedRows.FirstOrDefault();
            while (row != null)
            {
                DeleteRow(row);
                row = SelectedRows.FirstOrDefault();
            }

            DataGridContainer.SelectedRows.Clear();
        }

        // The layout is refreshed even when the deletion was cancelled.
        GridView.LayoutChanged();
    }

    /// <summary>
    ///     Deletes the row.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
    /// <remarks>
    ///     Deletes the row.
    /// </remarks>
    public bool DeleteRow(object row)
    {
        // FindRow returns a negative handle when the object is not a row of the view. The row is
        // then only taken out of the selection, and the method returns false.
        var rowHandle = GridView.FindRow(row);
        if (rowHandle >= 0) DataGridContainer.GetGridView().DeleteRow(rowHandle);
        SelectedRows.Remove(row);

        return rowHandle >= 0;
    }

    /// <summary>
    ///     Adds the row to data source.
    /// </summary>
    /// <remarks>
    ///     Adds the row to data source.
    /// </remarks>
    private void AddRowToDataSource()
    {
        var creatingEventArgs = new RowCreatingEventArgs {NewRow = null};
        RowCreating?.Invoke(this, creatingEventArgs);

        // There are three outcomes. If the event was cancelled, nothing happens. If no row was
        // supplied, the custom edit form path runs. If a row was supplied, it must be of the data
        // source type and is then added.
        if (creatingEventArgs.Cancel) return;
        var row = creatingEventArgs.NewRow;
        if (row == null)
        {
            HandleEditRow(row);
            return;
        }

        var dataType = DataGridContainer.DataSourceType;
        // The supplied row must be assignable to the grid's data source type, otherwise an
        // exception is thrown. For example, a derived type is accepted for a base-class data
        // source.
        if (!dataType.IsAssignableFrom(row.GetType())) throw new Exception("Das hinzugefügte Objekt muss von " + dataType.Name);

        var dataSource = DataGridContainer.GetGridView().DataSource;
        // Only an IBindingList data source can take the new row. With any other source, the row is
        // dropped and RowCreated is not raised.
        if (dataSource is IBindingList list) AddCreatedRow(list, row);
    }

    /// <summary>
    ///     Appends a created row to the grid's list, raises RowCreated and refreshes the grid.
    /// </summary>
    private void AddCreatedRow(IBindingList list, object row)
    {
        // The row is added before RowCreated is raised, so handlers find it already in the list.
        // Refresh then redraws the grid.
        list.Add(row);

        var creatingEventArgs = new RowCreatingEventArgs {NewRow = row};
        RowCreated?.Invoke(this, creatingEventArgs);

        GridView.GridControl.Refresh();
    }

    /// <summary>
    ///     Handles the edit row.
    /// </summary>
    /// <param name="row">The row.</param>
    private void HandleEditRow(object row)
    {
        var currentRow = row;
        var editingEventArgs = new RowEditingEventArgs(currentRow);
        RowEditing?.Invoke(this, editingEventArgs);

        // If the event was cancelled or there is no CustomEditForm, the method returns early, and
        // AfterCustomEditForm is not raised.
        if (editingEventArgs.Cancel || CustomEditForm == null) return;
        // A null row means a new row is wanted. Create may return null, and then nothing is added.
        // A new row is also added only when the data source is an IBindingList.
        if (currentRow is null)
        {
            var dataSource = DataGridContainer.GetGridView().DataSource;
            if (dataSource is IBindingList list)
            {
                currentRow = CustomEditForm.Create();
                if (currentRow != null) AddCreatedRow(list, currentRow);
            }
        }
        else if (CustomEditForm.Edit(currentRow))
        {
            GridView.GridControl.Refresh();
        }

        AfterCustomEditForm?.Invoke(this, EventArgs.Empty);
    }

    private void AddEvents()
    {
        // Removing before adding keeps each handler attached only once, even though AddEvents runs
        // from both the constructor and the GridView setter.
        UpdateRowButton();
        RemoveGridEvents();
        AddGridEvents();
    }

    private void AddGridEvents()
    {
        DataGridContainer.RowButtonClick += DataGridContainerOnRowButtonClick;
        DataGridContainer.SelectionChanged += DataGridContainerOnSelectionChanged;
        DataGridContainer.GetGridView().RowStyle += DataGridContainerOnRowStyle;
        DataGridContainer.RowDoubleClick += DataGridContainerOnRowDoubleClick;
    }

    private void RemoveGridEvents()
    {
        DataGridContainer.RowButtonClick -= DataGridContainerOnRowButtonClick;
        DataGridContainer.SelectionChanged -= DataGridContainerOnSelectionChanged;
        DataGridContainer.GetGridView().RowStyle -= DataGridContainerOnRowStyle;
        DataGridContainer.RowDoubleClick -= DataGridContainerOnRowDoubleClick;
    }

    private void DataGridContainerOnRowDoubleClick(object sender, RowEventArgs e)
    {
        RowDoubleClick?.Invoke(this, e);
    }

    private void DataGridContainerOnRowButtonClick(object sender, RowButtonEventArgs e)
    {
        // Only clicks on the edit column open the edit form. Clicks on other button columns reach
        // only the outside subscribers of RowButtonClick.
        if (e.FieldName == EditRowFieldName) HandleEditRow(e.Row);
    }

    private void UpdateRowButton()
    {
        if (AllowEditRows)
            DataGridContainer.SetRowButtonColumn(EditRowFieldName,
                Properties.Resources.LoadEditImage().Clone() as Image, null);
        else
            DataGridContainer.RemoveButtonColumn(EditRowFieldName);
    }


    /// <summary>
    ///     Handles the <see cref="E:RowStyle" /> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RowStyleEventArgs" /> instance containing the event data.</param>
    private void DataGridContainerOnRowStyle(object? sender, RowStyleEventArgs e)
    {
        // Negative handles, such as group rows, keep their default look.
        if (e.RowHandle < 0) return;
        // Colours alternate by handle. Handle 0 takes the EvenRow colour, 1 takes OddRow, 2 takes
        // EvenRow again. HighPriority lets this colour win over the view's other row appearances.
        e.Appearance.BackColor = e.RowHandle % 2 == 0
            ? DataGridContainer.GetGridView().Appearance.EvenRow.BackColor
            : DataGridContainer.GetGridView().Appearance.OddRow.BackColor;

        e.HighPriority = true;
    }

    /// <summary>
    ///     Handles the SelectionChanged event of the DataGridContainer control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void DataGridContainerOnSelectionChanged(object sender, EventArgs e)
    {
        // Raised again with this control as the sender.
        SelectionChanged?.Invoke(this, EventArgs.Empty);

        // The Delete button's enabled state is kept up to date only while deleting is allowed. It
        // is enabled whenever at least one row is selected.
        if (!AllowDeleteRows) return;
        if (SelectedRows.Any())
            _deleteButton.Enabled = true;
        else
            _deleteButton.Enabled = false;
    }

    private void ToolbarButtonsOnListChanged(object sender, EventArgs e)
    {
        // Every panel control that is not a built-in toolbar control is removed. ToList takes a
        // copy of the matches first, so the panel's collection is not changed while it is being
        // enumerated.
        FlowLayoutPanelButtons.Controls.OfType<Control>()
            .Where(DataGridContainerWithToolbar_ControlAdded).ToList()
            .ForEach(a => FlowLayoutPanelButtons.Controls.Remove(a));
    }

    /// <summary>
    ///     Determines whether a click on the edit button column with Shift or Control pressed counts as a double click.
    /// </summary>
    /// <param name="e">The <see cref="MouseEventArgs" /> that contains the event data.</param>
    private bool IsDoubleClick(MouseEventArgs e)
    {
        var gridView = DataGridContainer.GetGridView();
        var info = gridView.CalcHitInfo(e.Location);
        // Returns true only for a click on a cell of the edit column while Shift or Ctrl alone is
        // held.
        if (info.InRowCell)
            if (info.Column.Name == EditRowFieldName)
                if (GetShiftIsPressed() || GetControlIsPressed())
                    return true;

        return false;
    }

    /// <summary>
    ///     Gets a value indicating whether [control is pressed].
    /// </summary>
    /// <value><c>true</c> if [control is pressed]; otherwise, <c>false</c>.</value>
    /// <remarks>
    ///     Gets a value indicating whether [control is pressed].
    /// </remarks>
    private static bool GetControlIsPressed()
    {
        // This is an exact comparison, so Ctrl+Shift gives false here and also in
        // GetShiftIsPressed.
        return ModifierKeys == Keys.Control;
    }

    /// <summary>
    ///     Gets a value indicating whether [shift is pressed].
    /// </summary>
    /// <value><c>true</c> if [shift is pressed]; otherwise, <c>false</c>.</value>
    /// <remarks>
    ///     Gets a value indicating whether [shift is pressed].
    /// </remarks>
    private static bool GetShiftIsPressed()
    {
        return ModifierKeys == Keys.Shift;
    }

    /// <summary>
    ///     Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls
    ///     and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    ///     true to release both managed and unmanaged resources; false to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        TableLayoutPanelBase = new TableLayoutPanel();
        FlowLayoutPanelButtons = new FlowLayoutPanel();
        DataGridContainer = new DataGridContainer();
        TableLayoutPanelBase.SuspendLayout();
        SuspendLayout();
        // 
        // TableLayoutPanelBase
        // 
        TableLayoutPanelBase.ColumnCount = 1;
        TableLayoutPanelBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        TableLayoutPanelBase.Controls.Add(FlowLayoutPanelButtons, 0, 0);
        TableLayoutPanelBase.Controls.Add(DataGridContainer, 0, 1);
        TableLayoutPanelBase.Dock = DockStyle.Fill;
        TableLayoutPanelBase.Location = new Point(0, 0);
        TableLayoutPanelBase.Name = "TableLayoutPanelBase";
        TableLayoutPanelBase.RowCount = 2;
        TableLayoutPanelBase.RowStyles.Add(new RowStyle());
        TableLayoutPanelBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        TableLayoutPanelBase.Size = new Size(1053, 761);
        TableLayoutPanelBase.TabIndex = 0;
        // 
        // FlowLayoutPanelButtons
        // 
        FlowLayoutPanelButtons.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        FlowLayoutPanelButtons.Location = new Point(3, 3);
        FlowLayoutPanelButtons.Name = "FlowLayoutPanelButtons";
        FlowLayoutPanelButtons.Size = new Size(1047, 36);
        FlowLayoutPanelButtons.TabIndex = 1;
        // 
        // DataGridContainer
        // 
        DataGridContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        DataGridContainer.Font = new Font("Microsoft Sans Serif", 10F);
        DataGridContainer.ForeColor = Color.Black;
        DataGridContainer.Location = new Point(3, 46);
        DataGridContainer.Margin = new Padding(3, 4, 3, 4);
        DataGridContainer.Name = "DataGridContainer";
        DataGridContainer.ShowAutoFilterRow = false;
        DataGridContainer.Size = new Size(1047, 711);
        DataGridContainer.TabIndex = 0;
        // 
        // DataGridContainerWithToolbar
        // 
        AutoScaleDimensions = new SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(TableLayoutPanelBase);
        Font = new Font("Microsoft Sans Serif", 10F);
        ForeColor = Color.Black;
        Margin = new Padding(3, 4, 3, 4);
        Name = "DataGridContainerWithToolbar";
        Size = new Size(1053, 761);
        TableLayoutPanelBase.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    ///     Determines whether the specified control is not one of the toolbar's own controls.
    /// </summary>
    /// <param name="e">The control.</param>
    /// <returns><c>true</c> if the control is not one of the toolbar's own controls; otherwise, <c>false</c>.</returns>
    private bool DataGridContainerWithToolbar_ControlAdded(Control e)
    {
        // Returns true for controls that are not built-in toolbar controls.
        // ToolbarButtonsOnListChanged uses it as its filter for the controls to remove.
        return !_buttonControls.Contains(e);
    }

    /// <summary>
    ///     Adds the button.
    /// </summary>
    /// <param name="e">The e.</param>
    private void AddButton(Control e)
    {
        // Called for each button added to ToolbarButtons. The button goes after the built-in
        // controls already in the flow panel.
        FlowLayoutPanelButtons.Controls.Add(e);
    }

    /// <summary>
    ///     Removes the button.
    /// </summary>
    /// <param name="e">The e.</param>
    private void RemoveButton(Control e)
    {
        FlowLayoutPanelButtons.Controls.Remove(e);
    }
}
