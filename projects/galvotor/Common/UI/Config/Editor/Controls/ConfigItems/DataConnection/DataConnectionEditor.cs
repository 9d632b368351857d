/*
 * Lets a user choose a data source for a DataConnectionConfigItem from a combo box, then edit or
 * test its connection string. Assigning the config item rebuilds the combo box from the item's
 * data providers and provider types and selects the entry that matches the item's stored settings.
 * It also shows the connection string template in a read-only text box. A selection change updates
 * the config item and whether the text box and buttons are visible. The edit button, or Enter in
 * the text box, opens the editor dialog mapped from the selected connection type; an OK result is
 * saved back with password values swapped for placeholders. The shared _isLoading flag stops
 * selection events raised during initialization from writing to the config item, and the test
 * button builds a provider from the stored type descriptor and reports the result in a message
 * box.
 */
namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    using galvotor.Library.Assemblies;
    using galvotor.Library.ConfigItems.Config.ConfigItems;
    using galvotor.Library.DataProviders;
    using galvotor.Library.Generics;
    using galvotor.Library.Language;
    using galvotor.Library.Language.Objects;
    using galvotor.Library.UI.Style;
    using galvotor.Library.UI.Style.ThemeableControls;
    using LanguageItems = galvotor.Common.UI.Config.Editor.LanguageItems;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Common;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// user control for data connection
    /// </summary>
    public class DataConnectionEditor : ThemeableUserControlBase
    {
        /// <summary>
        /// Re-entrancy guard shared by Initialize and ApplySelectedDataSource. While it is true,
        /// selection events raised by rebinding or by code still update control visibility but do
        /// not write to the config item. Each method resets it in a finally block, so an exception
        /// cannot leave the control ignoring later user selections.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Config item being edited; every write in this control (connection type, provider id,
        /// type descriptor, connection string) goes to this instance, and a null value leaves the
        /// combo box without entries.
        /// </summary>
        private DataConnectionConfigItem _dataConnectionConfigItem;

        private IContainer components;

        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Holds DataSourceTypeItem entries, data providers first and provider types after them;
        /// its SelectedIndexChanged drives both the visibility update and the write-back to the
        /// config item.
        /// </summary>
        private ThemeableComboBox ComboBoxDataSource;

        /// <summary>
        /// Shows the connection string template; PerformConnectionFlowPreparation keeps it
        /// read-only, so it only changes through an editor dialog opened by the edit button or
        /// Enter.
        /// </summary>
        private ThemeableTextBox ConnectionStringTextBox;

        private ThemeableButton ButtonEdit;

        private ThemeableButton ButtonTest;

        /// <summary>
        /// constructor
        /// </summary>
        public DataConnectionEditor()
        {
            // Creates the child controls and wires the combo box, text box and button events; the
            // text box and edit button start hidden until a selection maps to an editor.
            this.InitializeComponent();
        }

        /// <summary>
        /// config item
        /// </summary>
        public DataConnectionConfigItem DataConnectionConfigItem
        {
            get
            {
                return this._dataConnectionConfigItem;
            }

            set
            {
                // Reloads only when the assigned value differs from the current one; setting an
                // equal value leaves the combo box and text box as they are.
                if (this._dataConnectionConfigItem != value)
                {
                    this._dataConnectionConfigItem = value;
                    // Runs after the field is set, because every step of Initialize reads
                    // _dataConnectionConfigItem.
                    this.Initialize();
                }
            }
        }

        /// <summary>
        /// update language
        /// </summary>
        protected override void UpdateLanguage()
        {
            // Base call first, then the two button captions are translated. The combo box entries
            // are not rebuilt here; their display names keep the language that was selected when
            // InitializeDataSourceComboBox last ran.
            base.UpdateLanguage();
            this.ButtonEdit.Text = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorButtonEditText, this.SelectedLanguage);
            this.ButtonTest.Text = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorButtonTestText, this.SelectedLanguage);
        }

        /// <summary>
        /// initialzie the components
        /// </summary>
        private void Initialize()
        {
            // Returns at once if a load is already in progress, so a nested call made while the
            // combo box is being rebound cannot start a second rebuild.
            if (this._isLoading)
            {
                return;
            }

            try
            {
                // Set before rebinding, because filling the combo box and selecting an entry both
                // raise SelectedIndexChanged. With the flag set, ApplySelectedDataSource returns
                // early, so only SetDataSourceComboBoxSelected decides what is written to the
                // config item during a load.
                this._isLoading = true;

                // INITIALIZE COMBOBOX WITH DATA SOURCES

                this.InitializeDataSourceComboBox();

                // Selection must follow the rebuild because it searches the new entries, and it
                // may rewrite the config item's type and descriptor; the text box is filled last,
                // from the config item as it stands after any such rewrite.
                this.SetDataSourceComboBoxSelected();

                this.SetConnectionStringTextBoxText();
            }
            finally
            {
                this._isLoading = false;
            }
        }

        private void SetConnectionStringTextBoxText()
        {
            // Shows the template form of the connection string; a null config item yields null,
            // which leaves the text box empty.
            this.ConnectionStringTextBox.Text = this._dataConnectionConfigItem?.GetConnectionStringTemplate();
        }

        private void SetDataSourceComboBoxSelected()
        {
            // Picks the entry in three steps. First comes an exact match on provider id, or on
            // type descriptor plus connection type. Failing that, an undefined connection type
            // takes the first entry; otherwise the first provider-type entry with the same
            // connection type is used. The two fallbacks write the chosen entry back to the config
            // item but leave its connection string untouched.
            if (this._dataConnectionConfigItem != null)
            {
                var selectedIndex =
                    this.ComboBoxDataSource.Items.OfType<DataSourceTypeItem>().Where<DataSourceTypeItem>(this.MatchConfigItemProperties).FirstOrDefault();
                if (selectedIndex != null)
                {
                    // Exact match: only the selection changes, because the config item already
                    // agrees with this entry.
                    this.ComboBoxDataSource.SelectedItem = selectedIndex;
                }
                else if (this._dataConnectionConfigItem.DataConnectionType == DataConnectionTypeEnum.Undefined && this.ComboBoxDataSource.Items.Count > 0)
                {
                    // Undefined type with no exact match takes entry 0. Data providers are added
                    // before provider types, so entry 0 is a data provider whenever the config
                    // item has any. Example: with one data provider and two provider types, entry
                    // 0 is the data provider, so the type becomes DataProvider and that provider's
                    // id is copied.
                    selectedIndex = this.ComboBoxDataSource.Items[0] as DataSourceTypeItem;
                    this.ComboBoxDataSource.SelectedItem = selectedIndex;

                    if (selectedIndex.DataProviderHolder != null)
                    {
                        // ASSIGN THIS TO THE CONFIG ITEM

                        this._dataConnectionConfigItem.DataConnectionType = DataConnectionTypeEnum.DataProvider;
                        // A data-provider selection is identified by DataProviderId alone, so no
                        // descriptor is kept alongside it.
                        this._dataConnectionConfigItem.ProviderTypeDescriptor = null;
                        this._dataConnectionConfigItem.DataProviderId = selectedIndex.DataProviderHolder.DataProviderId;
                    }
                    else if (selectedIndex.DataProviderTypeHolder != null)
                    {
                        // ASSIGN THIS TO THE CONFIG ITEM

                        this._dataConnectionConfigItem.DataConnectionType = selectedIndex.DataProviderTypeHolder.DataConnectionType;
                        // A provider-type selection is identified by descriptor and connection
                        // type, so the provider id is cleared below. The descriptor is the fully
                        // qualified name that MatchConfigItemProperties compares on the next load
                        // and that ButtonTestClick resolves through Type.GetType.
                        this._dataConnectionConfigItem.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(selectedIndex.DataProviderTypeHolder.DataProviderType);
                        this._dataConnectionConfigItem.DataProviderId = null;
                    }
                }
                else
                {
                    if (this.ComboBoxDataSource.Items.Count > 0)
                    {
                        // Known connection type but no exact match, for example a stored
                        // descriptor naming a type not among the provider types. The first
                        // provider-type entry with the same connection type is chosen and its
                        // descriptor replaces the stored one. If no entry has that type, this
                        // method selects nothing and the config item stays as it was.
                        var items = this.ComboBoxDataSource.Items.OfType<DataSourceTypeItem>().Where<DataSourceTypeItem>(this.AreDataConnectionTypesCompatible);
                        if (items.Any())
                        {
                            selectedIndex = items.First();
                            this.ComboBoxDataSource.SelectedItem = selectedIndex;

                            this._dataConnectionConfigItem.DataConnectionType = selectedIndex.DataProviderTypeHolder.DataConnectionType;
                            this._dataConnectionConfigItem.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(selectedIndex.DataProviderTypeHolder.DataProviderType);
                            this._dataConnectionConfigItem.DataProviderId = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// initializes the datasourcetype combobox
        /// </summary>
        private void InitializeDataSourceComboBox()
        {
            // The data source is cleared before Items.Clear because Windows Forms does not allow
            // changing the Items collection while a data source is bound; the list is rebuilt from
            // scratch on every call.
            this.ComboBoxDataSource.DataSource = null;
            this.ComboBoxDataSource.Items.Clear();

            var dataSourceTypeItems = new List<DataSourceTypeItem>();

            if (this._dataConnectionConfigItem != null)
            {
                // Data providers are listed first, with their localized display names; this order
                // decides what entry 0 is in the undefined-type fallback of
                // SetDataSourceComboBoxSelected.
                foreach (var dataProvider in this._dataConnectionConfigItem.DataProviders)
                {
                    var dataSourceTypeItem = new DataSourceTypeItem();
                    dataSourceTypeItem.DisplayName = dataProvider.DisplayName.GetString(this.SelectedLanguage);
                    dataSourceTypeItem.DataProviderHolder = dataProvider;
                    dataSourceTypeItems.Add(dataSourceTypeItem);
                }

                foreach (var dataProviderType in this._dataConnectionConfigItem.DataProviderTypes)
                {
                    var dataSourceTypeItem = new DataSourceTypeItem();
                    // Provider-type entries show the type's display name followed by its
                    // connection type in parentheses, so two types with the same display name but
                    // different connection types read differently. The result is resolved to a
                    // plain string for the current language.
                    dataSourceTypeItem.DisplayName = LocalizedString.Format("{0} ({1})", new object[] { LanguageManager.GetDisplayName(dataProviderType.DataProviderType), dataProviderType.DataConnectionType.ToString() })
                                                                    .GetString(this.SelectedLanguage);
                    dataSourceTypeItem.DataProviderTypeHolder = dataProviderType;
                    dataSourceTypeItems.Add(dataSourceTypeItem);
                }

                // DisplayMember comes from the property expression, so it follows a rename of
                // DisplayName. Binding the list raises SelectedIndexChanged while Initialize still
                // has _isLoading set.
                this.ComboBoxDataSource.DisplayMember = ReflectionHelper.GetPropertyNameFromExpression<DataSourceTypeItem>(x => x.DisplayName);
                this.ComboBoxDataSource.DataSource = dataSourceTypeItems;
            }
        }

        private void DataConnectionAvailableConnectionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Visibility is updated first and runs even during loading; the write-back after it
            // returns early while _isLoading is set.
            this.PerformConnectionFlowPreparation();
            this.ApplySelectedDataSource();
        }

        /// <summary>
        /// determines which editor belongs to the selected data source type
        /// </summary>
        private EditorKind GetDataConnectionControlType()
        {
            var dataConnectionControlTypeHandling = EditorKind.None;

            var currentDataSourceItem = this.GetCurrentDataSourceTypeItem();
            // Only provider-type entries map to an editor; a data-provider entry or an empty
            // selection gives None, which hides the text box and both buttons.
            if (currentDataSourceItem?.DataProviderTypeHolder != null)
            {
                // The Odbc, SqlServer and Oracle types share the ConnectionUI dialog; every other
                // listed type has its own editor kind.
                switch (currentDataSourceItem.DataProviderTypeHolder.DataConnectionType)
                {
                    case DataConnectionTypeEnum.Odbc:
                    case DataConnectionTypeEnum.SqlServer:
                    case DataConnectionTypeEnum.Oracle:
                        dataConnectionControlTypeHandling = EditorKind.DataConnectionDialog;
                        break;

                    case DataConnectionTypeEnum.Excel:
                        dataConnectionControlTypeHandling = EditorKind.Excel;
                        break;

                    case DataConnectionTypeEnum.TextFile:
                        dataConnectionControlTypeHandling = EditorKind.TextFile;
                        break;

                    case DataConnectionTypeEnum.TextFileFixedWidth:
                        dataConnectionControlTypeHandling = EditorKind.TextFixedLength;
                        break;

                    case DataConnectionTypeEnum.SapRfc:
                        dataConnectionControlTypeHandling = EditorKind.SapRfc;
                        break;

                    case DataConnectionTypeEnum.AfasProfit:
                        dataConnectionControlTypeHandling = EditorKind.AfasProfit;
                        break;

                    case DataConnectionTypeEnum.Informix:
                        dataConnectionControlTypeHandling = EditorKind.Informix;
                        break;

                    case DataConnectionTypeEnum.DB2:
                        dataConnectionControlTypeHandling = EditorKind.DB2;
                        break;

                    case DataConnectionTypeEnum.VisualFoxPro:
                        dataConnectionControlTypeHandling = EditorKind.VisualFoxPro;
                        break;

                    case DataConnectionTypeEnum.SnelStart:
                        dataConnectionControlTypeHandling = EditorKind.SnelStart;
                        break;

                    case DataConnectionTypeEnum.MySql:
                        dataConnectionControlTypeHandling = EditorKind.MySql;
                        break;

                    case DataConnectionTypeEnum.ODataSapAgs:
                        dataConnectionControlTypeHandling = EditorKind.OData;
                        break;

                    case DataConnectionTypeEnum.Advantage:
                        dataConnectionControlTypeHandling = EditorKind.Advantage;
                        break;

                    case DataConnectionTypeEnum.WingsCloud:
                        dataConnectionControlTypeHandling = EditorKind.WingsCloud;
                        break;

                    case DataConnectionTypeEnum.ODataSapCloud:
                        dataConnectionControlTypeHandling = EditorKind.ODataSapCloud;
                        break;

                    case DataConnectionTypeEnum.CashWinCloud:
                        dataConnectionControlTypeHandling = EditorKind.CashWin;
                        break;

                    case DataConnectionTypeEnum.bridaTor:
                        dataConnectionControlTypeHandling = EditorKind.bridaTor;
                        break;

                    case DataConnectionTypeEnum.PostgreSql:
                        dataConnectionControlTypeHandling = EditorKind.PostgreSql;
                        break;

                    case DataConnectionTypeEnum.SQLite:
                        dataConnectionControlTypeHandling = EditorKind.SQLite;
                        break;

                    case DataConnectionTypeEnum.Btrieve:
                        dataConnectionControlTypeHandling = EditorKind.Btrieve;
                        break;

                    case DataConnectionTypeEnum.Xml:
                        dataConnectionControlTypeHandling = EditorKind.XmlGeneric;
                        break;

                    // Example: a provider type whose connection type has no case above still gets
                    // an editor, the free-text connection string popup.
                    default:
                        dataConnectionControlTypeHandling = EditorKind.ConnectionStringPopup;
                        break;
                }
            }
            else
            {
                dataConnectionControlTypeHandling = EditorKind.None;
            }

            return dataConnectionControlTypeHandling;
        }

        /// <summary>
        /// adjust control visibility, settings etc
        /// </summary>
        private void PerformConnectionFlowPreparation()
        {
            var textBoxVisible = false;
            var buttonsVisible = false;

            var connectionProcedure = this.GetDataConnectionControlType();
            // Text box and buttons are shown together, for every editor kind except None.
            textBoxVisible = connectionProcedure != EditorKind.None;
            buttonsVisible = connectionProcedure != EditorKind.None;

            // Always read-only: the text box only displays the template, and the KeyDown handler
            // depends on this flag to open the editor on Enter.
            this.ConnectionStringTextBox.ReadOnly = true;
            this.ButtonEdit.Visible = buttonsVisible;
            this.ButtonTest.Visible = buttonsVisible;
            this.ConnectionStringTextBox.Visible = textBoxVisible;
        }

        /// <summary>
        /// set the config item by the combobox's selected item
        /// </summary>
        private void ApplySelectedDataSource()
        {
            // Skipped while Initialize is running, so selection changes made by code during
            // loading do not clear the stored connection string.
            if (this._isLoading)
            {
                return;
            }

            try
            {
                this._isLoading = true;

                // Rewrites the config item from the selected entry. Switching to a data provider,
                // or to an entry with neither holder, always clears the connection string.
                // Switching to a provider type clears it only when the connection type changes.
                var selectedItem = this.GetCurrentDataSourceTypeItem();
                if (selectedItem.DataProviderHolder != null)
                {
                    // ASSIGN THIS TO THE CONFIG ITEM

                    this._dataConnectionConfigItem.DataConnectionType = DataConnectionTypeEnum.DataProvider;
                    this._dataConnectionConfigItem.DataProviderId = selectedItem.DataProviderHolder.DataProviderId;
                    this._dataConnectionConfigItem.ProviderTypeDescriptor = null;
                    this._dataConnectionConfigItem.SetConnectionString(null, null);
                }
                else if (selectedItem.DataProviderTypeHolder != null)
                {
                    // Compared before the type is overwritten below. Example: if the stored type
                    // is MySql and the selected entry is another provider class that is also
                    // MySql, the existing connection string is kept; an entry of a different type
                    // clears it.
                    var previousValue = selectedItem.DataProviderTypeHolder.DataConnectionType;
                    if (this._dataConnectionConfigItem.DataConnectionType != previousValue)
                    {
                        this._dataConnectionConfigItem.SetConnectionString(null, null);
                    }

                    // ASSIGN THIS TO THE CONFIG ITEM

                    this._dataConnectionConfigItem.DataConnectionType = selectedItem.DataProviderTypeHolder.DataConnectionType;
                    this._dataConnectionConfigItem.DataProviderId = null;
                    this._dataConnectionConfigItem.ProviderTypeDescriptor = AssemblyFunctions.GetFullyQualifiedName(selectedItem.DataProviderTypeHolder.DataProviderType);
                }
                else
                {
                    // Entry with neither holder: the config item is reset to Undefined, with no
                    // provider id, descriptor or connection string.
                    this._dataConnectionConfigItem.DataConnectionType = DataConnectionTypeEnum.Undefined;
                    this._dataConnectionConfigItem.DataProviderId = null;
                    this._dataConnectionConfigItem.ProviderTypeDescriptor = null;
                    this._dataConnectionConfigItem.SetConnectionString(null, null);
                }

                // Refreshed after every branch, so the text box shows the kept or cleared
                // connection string of the new selection.
                this.SetConnectionStringTextBoxText();
            }
            finally
            {
                this._isLoading = false;
            }
        }

        /// <summary>
        /// retrieve the selected datasourcetype item
        /// </summary>
        private DataSourceTypeItem GetCurrentDataSourceTypeItem()
        {
            // Returns null when nothing is selected or when the selected object is not a
            // DataSourceTypeItem.
            return this.ComboBoxDataSource.SelectedItem as DataSourceTypeItem;
        }

        /// <summary>
        /// launch connection dialog
        /// </summary>
        private void OpenConnectionClick(object sender, EventArgs e)
        {
            // Same dispatch as pressing Enter in the read-only text box.
            this.LaunchConnectionEditor();
        }

        /// <summary>
        /// test the configured connection and show the result
        /// </summary>
        private void ButtonTestClick(object sender, EventArgs e)
        {
            try
            {
                // Builds a fresh provider from the descriptor stored in the config item, not from
                // the combo box selection, so the test covers what is saved. A descriptor that
                // does not resolve, or a type that cannot be created, ends as an exception in the
                // outer catch.
                var providerTypeDescriptor = this._dataConnectionConfigItem.ProviderTypeDescriptor;
                var dataProvider = this.CreateInstance(providerTypeDescriptor) as IDataProvider;
                dataProvider.Init(DataProviderContext.Instance);
                // The provider receives the full connection string from GetConnectionString, not
                // the template shown in the text box.
                dataProvider.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();

                try
                {
                    // Only NotImplementedException from this block gets its own message; any other
                    // exception from the test reaches the outer catch, which shows its full text.
                    var response = dataProvider.TestConnection();
                    if (response.Success)
                    {
                        // Success text: translated message, a separator from StringResolver, then
                        // the provider's own message.
                        var message = string.Concat(
                            LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionWasSuccessfulMessage, this.SelectedLanguage),
                            StringResolver.Lookup(-499765434),
                            response.Message);
                        MessageBox.Show(
                            message,
                            LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionResultDialogTitle, this.SelectedLanguage),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Failure text adds the provider message and, when present, the full
                        // exception text, joined with the same separator; a missing exception adds
                        // an empty string.
                        var exceptionText = response.Exception != null ? response.Exception.ToString() : string.Empty;
                        var message = string.Concat(
                            LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionFailedMessage, this.SelectedLanguage),
                            StringResolver.Lookup(-499765434),
                            response.Message,
                            StringResolver.Lookup(-499765434),
                            exceptionText,
                            StringResolver.Lookup(-499765392));
                        MessageBox.Show(
                            message,
                            LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionResultDialogTitle, this.SelectedLanguage),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
                catch (NotImplementedException)
                {
                    // A provider that throws NotImplementedException gets a neutral notice instead
                    // of an error, and a missing translation falls back to an empty message.
                    var message = LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionNotImplementedMessage, this.SelectedLanguage) ?? string.Empty;
                    MessageBox.Show(
                        message,
                        LanguageManager.GetTranslatedItem<LanguageItems>(x => x.DataConnectionEditorTestConnectionResultDialogTitle, this.SelectedLanguage),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.None);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including creating or initializing the provider, is shown
                // with its full exception text, using the edit button's caption as title.
                MessageBox.Show(ex.ToString(), this.ButtonEdit.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private object CreateInstance(string typeDescriptor)
        {
            // Resolves the descriptor with Type.GetType and calls the parameterless constructor; a
            // null descriptor, or a name that does not resolve, makes the call throw, and
            // ButtonTestClick catches that.
            return Activator.CreateInstance(Type.GetType(typeDescriptor));
        }

        /// <summary>
        /// opens the editor that belongs to the selected data source type
        /// </summary>
        private void LaunchConnectionEditor()
        {
            // The editor kind is recomputed from the current selection on each call. Each launcher
            // seeds its dialog with the current connection string and saves only on OK, so
            // cancelling leaves the config item unchanged.
            switch (this.GetDataConnectionControlType())
            {
                case EditorKind.DataConnectionDialog:
                    this.LaunchSpecialConnectionDialog();
                    break;

                case EditorKind.Excel:
                    this.LaunchExcelConnectionDialog();
                    break;

                case EditorKind.ConnectionStringPopup:
                    this.LaunchConnectionPopup();
                    break;

                case EditorKind.TextFile:
                    this.LaunchTextFileConnectionEditor();
                    break;

                case EditorKind.TextFixedLength:
                    this.LaunchTextFixedLengthFileConnectionEditor();
                    break;

                case EditorKind.SapRfc:
                    this.LaunchSapRfcConnectionEditor();
                    break;

                case EditorKind.AfasProfit:
                    this.LaunchAfasProfitConnectionEditor();
                    break;

                case EditorKind.Informix:
                    this.LaunchInformixConnectionEditor();
                    break;

                case EditorKind.DB2:
                    this.LaunchDB2ConnectionEditor();
                    break;

                case EditorKind.VisualFoxPro:
                    this.LaunchVfpConnectionEditor();
                    break;

                case EditorKind.SnelStart:
                    this.LaunchSnelstartConnectionEditor();
                    break;

                case EditorKind.MySql:
                    this.LaunchMySqlConnectionEditor();
                    break;

                case EditorKind.OData:
                    this.LaunchODataSapConnectionEditor();
                    break;

                case EditorKind.Advantage:
                    this.LaunchAdvantageConnectionEditor();
                    break;

                case EditorKind.WingsCloud:
                    this.LaunchWingsCloudConnectionEditor();
                    break;

                case EditorKind.ODataSapCloud:
                    this.LaunchODataSapCloudConnectionEditor();
                    break;

                case EditorKind.CashWin:
                    this.LaunchCashWinConnectionEditor();
                    break;

                case EditorKind.bridaTor:
                    this.Launchgalvotor_SQLiteDbConnectionEditor();
                    break;

                case EditorKind.None:
                    this.LaunchWingsCloudConnectionEditor();
                    break;

                case EditorKind.PostgreSql:
                    this.LaunchPostgreSqlConnectionEditor();
                    break;

                case EditorKind.SQLite:
                    this.LaunchSQLiteConnectionEditor();
                    break;

                case EditorKind.Btrieve:
                    this.LaunchBtrieveConnectionEditor();
                    break;

                case EditorKind.XmlGeneric:
                    this.LaunchXmlGenericConnectionEditor();
                    break;
            }
        }

        private void LaunchCashWinConnectionEditor()
        {
            // Pattern shared by the launchers below: wrap a type-specific editor in
            // ConnectionDialog, pass in the full connection string, and hand the edited string to
            // SaveCurrentConnection only when the dialog returns OK.
            ConnectionDialog connectiondialog = new ConnectionDialog(new CashWinConnectionEditor());
            connectiondialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectiondialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectiondialog.ConnectionString);
            }
        }

        private void Launchgalvotor_SQLiteDbConnectionEditor()
        {
            // Opened for the bridaTor editor kind.
            ConnectionDialog connectiondialog = new ConnectionDialog(new bridaTorConnectionEditor());
            connectiondialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectiondialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectiondialog.ConnectionString);
            }
        }

        private void LaunchSQLiteConnectionEditor()
        {
            // Generic editors take the provider's connection object type and its connection string
            // builder type as parameters.
            ConnectionDialog connectiondialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.SQLite.Objects.SQLiteConnectionObject, galvotor.Library.DataProviders.SQLite.Objects.SQLiteConnectionStringBuilder>());
            connectiondialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectiondialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectiondialog.ConnectionString);
            }
        }

        private void LaunchBtrieveConnectionEditor()
        {
            // Same seed-and-save-on-OK flow, using the generic editor with the Btrieve connection
            // types.
            ConnectionDialog connectiondialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.Btrieve.Objects.BtrieveConnectionObject, galvotor.Library.DataProviders.Btrieve.Objects.BtrieveConnectionStringBuilder>());
            connectiondialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectiondialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectiondialog.ConnectionString);
            }
        }

        private void LaunchSpecialConnectionDialog()
        {
            // Handles the connection types mapped to EditorKind.DataConnectionDialog, using the
            // ConnectionUI library dialog.
            var dataSourceSelectedItem = this.GetCurrentDataSourceTypeItem();

            // The configuration is built with a null argument, then loaded with exactly one data
            // source for the selected connection type.
            var dataConnection = new Microsoft.Data.ConnectionUI.DataConnectionConfiguration(null);
            var connectionDialog = new Microsoft.Data.ConnectionUI.DataConnectionDialog();

            switch (dataSourceSelectedItem.DataProviderTypeHolder.DataConnectionType)
            {
                case DataConnectionTypeEnum.SqlServer:
                    dataConnection.LoadSqlConfiguration(connectionDialog);
                    break;

                case DataConnectionTypeEnum.Odbc:
                    dataConnection.LoadOdbcConfiguration(connectionDialog);
                    break;

                case DataConnectionTypeEnum.VisualFoxPro:
                    dataConnection.LoadFoxProConfiguration(connectionDialog);
                    break;

                case DataConnectionTypeEnum.Oracle:
                    dataConnection.LoadOracleConfiguration(connectionDialog);
                    break;

                // Any other connection type returns before the dialog is shown, so nothing is
                // saved.
                default:
                    return;
            }

            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            // The static Show is called on the prepared instance, and after OK the edited string
            // is read back from that same instance.
            var result = Microsoft.Data.ConnectionUI.DataConnectionDialog.Show(connectionDialog);

            if (result == DialogResult.OK)
            {
                var connectionString = connectionDialog.ConnectionString;
                this.SaveCurrentConnection(connectionString);
            }
        }

        private void SaveCurrentConnection(string connectionString)
        {
            DbConnectionStringBuilder dbConnectionStringBuilder;
            var passwordPlaceHolderDictionary = new Dictionary<string, string>();
            string itemValue = null;

            // Only provider-type connections store a string; DataProvider and Undefined save null
            // with no placeholder dictionary, which clears the stored connection string.
            if (this._dataConnectionConfigItem.DataConnectionType != DataConnectionTypeEnum.DataProvider && this._dataConnectionConfigItem.DataConnectionType != DataConnectionTypeEnum.Undefined)
            {
                var selectedDataSourceItem = this.GetCurrentDataSourceTypeItem();
                var selectedDataSourceProviderType = selectedDataSourceItem?.DataProviderTypeHolder?.DataProviderType;

                // IsAssignableFrom returns false for a null type, so a missing selection or holder
                // falls to the else branch.
                if (typeof(IConnectionStringBuilderProvider).IsAssignableFrom(selectedDataSourceProviderType))
                {
                    // Provider types that supply a DbConnectionStringBuilder allow individual
                    // password values to be swapped out; the builder parses the incoming string
                    // into keys.
                    var connectionStringBuilderProvider = (IConnectionStringBuilderProvider)Activator.CreateInstance(selectedDataSourceProviderType);
                    dbConnectionStringBuilder = connectionStringBuilderProvider.CreateConnectionStringBuilder();
                    dbConnectionStringBuilder.ConnectionString = connectionString;

                    var passwordIdentifiers = galvotor.Library.ConfigItems.Config.ConfigItems.DataConnectionPasswordFilterFactory.GetPasswordIdentifers();

                    // Keys named in the password identifier list are collected, lowercased and
                    // copied into a list before the loop, because the loop writes to the builder
                    // and must not enumerate its live key collection. DbConnectionStringBuilder
                    // keys are case-insensitive, so a lowercased name still finds its entry.
                    foreach (var key in dbConnectionStringBuilder.Keys.OfType<string>().Where(x => passwordIdentifiers.Contains(x)).Select(x => x.ToLower()).ToList())
                    {
                        // Example, assuming Password is in the identifier list, with input
                        // Server=s;Password=abc. The value abc goes into the dictionary under
                        // GetPlaceHolderName("password"), and the builder's Password entry is
                        // replaced by that name. Dictionary.Add throws if the same placeholder
                        // name comes up twice.
                        if (dbConnectionStringBuilder.TryGetValue(key, out var value))
                        {
                            var phName = this._dataConnectionConfigItem.GetPlaceHolderName(key);
                            passwordPlaceHolderDictionary.Add(phName, value.ToString());
                            dbConnectionStringBuilder[key] = phName;
                        }
                    }

                    itemValue = dbConnectionStringBuilder.ConnectionString;
                }
                else
                {
                    // Without a builder, the whole connection string is treated as the secret: the
                    // stored value is only a placeholder name, and the full string goes into the
                    // dictionary under it.
                    var phName = this._dataConnectionConfigItem.GetPlaceHolderName(StringResolver.Lookup(-499765381));
                    itemValue = phName;
                    passwordPlaceHolderDictionary.Add(phName, connectionString);
                }
            }
            else
            {
                itemValue = null;
                passwordPlaceHolderDictionary = null;
            }

            // The stored value and the placeholder values are passed together, then the text box
            // reloads the template from the config item.
            this._dataConnectionConfigItem.SetConnectionString(itemValue, passwordPlaceHolderDictionary);
            this.SetConnectionStringTextBoxText();
        }

        private void LaunchWingsCloudConnectionEditor()
        {
            // Same seed-and-save-on-OK flow with the WingsCloud editor.
            ConnectionDialog connectionDialog = new ConnectionDialog(new WingsCloudConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchODataSapCloudConnectionEditor()
        {
            // Same flow; the ODataSapCloud editor kind opens this editor.
            ConnectionDialog connectionDialog = new ConnectionDialog(new ODataSAP4HanaCloudConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchSapRfcConnectionEditor()
        {
            // Same flow with the SapRfc editor; the edited string still goes through the
            // placeholder handling in SaveCurrentConnection.
            ConnectionDialog connectionDialog = new ConnectionDialog(new SapRfcConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchAfasProfitConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new AfasProfitConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchInformixConnectionEditor()
        {
            // Same flow with a dedicated editor for the Informix connection type.
            ConnectionDialog connectionDialog = new ConnectionDialog(new InformixConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchDB2ConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new DB2ConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchVfpConnectionEditor()
        {
            // The VisualFoxPro editor kind is routed here from LaunchConnectionEditor, not to the
            // ConnectionUI dialog.
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.VisualFoxPro.Objects.VfpConnectionObject, galvotor.Library.DataProviders.VisualFoxPro.Objects.VfpConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchAdvantageConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.Advantage.Objects.AdvantageConnectionObject, galvotor.Library.DataProviders.Advantage.Objects.AdvantageConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchPostgreSqlConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.PostgreSQL.Objects.PostgreSQLConnectionObject, galvotor.Library.DataProviders.PostgreSQL.Objects.PostgreSQLConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchODataSapConnectionEditor()
        {
            // The OData editor kind, produced for ODataSapAgs, uses the generic editor with the
            // OData connection types.
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.OData.Objects.ODataConnectionObject, galvotor.Library.DataProviders.OData.Objects.ODataConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchMySqlConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.MySql.Objects.MySqlConnectionObject, galvotor.Library.DataProviders.MySql.Objects.MySqlConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchSnelstartConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.SnelStart.Objects.SnelstartConnectionObject, galvotor.Library.DataProviders.SnelStart.Objects.SnelstartConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchExcelConnectionDialog()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new ExcelFileConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchConnectionPopup()
        {
            // Plain connection string editor for connection types without a dedicated mapping; it
            // follows the same seed-and-save-on-OK flow.
            ConnectionStringPopUp connectionPopup = new ConnectionStringPopUp();
            connectionPopup.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionPopup.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionPopup.ConnectionString);
            }
        }

        private void LaunchTextFileConnectionEditor()
        {
            ConnectionDialog connectionDialog = new ConnectionDialog(new TextFileConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchTextFixedLengthFileConnectionEditor()
        {
            // Opened for TextFileFixedWidth connections through the TextFixedLength editor kind.
            ConnectionDialog connectionDialog = new ConnectionDialog(new TextFixedLengthFileConnectionEditor());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        private void LaunchXmlGenericConnectionEditor()
        {
            // The Xml connection type maps to the XmlGeneric kind, which opens the generic editor
            // with the XML connection types.
            ConnectionDialog connectionDialog = new ConnectionDialog(new GenericConnectionEditor<galvotor.Library.DataProviders.Xml.Generic.XmlGenericConnectionObject, galvotor.Library.DataProviders.Xml.Generic.XmlGenericConnectionStringBuilder>());
            connectionDialog.ConnectionString = this._dataConnectionConfigItem.GetConnectionString();
            if (connectionDialog.ShowDialog() == DialogResult.OK)
            {
                this.SaveCurrentConnection(connectionDialog.ConnectionString);
            }
        }

        /// <summary>
        /// opens the connection editor when enter is pressed in the readonly connection string textbox
        /// </summary>
        private void TextBoxConnectionStringTemplateKeyDown(object sender, KeyEventArgs e)
        {
            // Acts only while the text box is read-only, which PerformConnectionFlowPreparation
            // always sets; marking the key handled stops the text box from processing the Enter
            // press further.
            if (this.ConnectionStringTextBox.ReadOnly && e.KeyCode == Keys.Enter)
            {
                this.LaunchConnectionEditor();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when one exists, before the base control
            // releases its children.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify// the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.ComboBoxDataSource = new ThemeableComboBox();
            this.ConnectionStringTextBox = new ThemeableTextBox();
            this.ButtonEdit = new ThemeableButton();
            this.ButtonTest = new ThemeableButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // tableLayoutPanel1
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.ComboBoxDataSource, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ConnectionStringTextBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ButtonEdit, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ButtonTest, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(368, 150);
            this.tableLayoutPanel1.TabIndex = 0;

            // comboBoxDataSource
            this.ComboBoxDataSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ComboBoxDataSource.BackColor = System.Drawing.SystemColors.Window;
            this.ComboBoxDataSource.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboBoxDataSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboBoxDataSource.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ComboBoxDataSource.FontStyle = FontStyleEnum.Regular;
            this.ComboBoxDataSource.ForeColor = System.Drawing.Color.Black;
            this.ComboBoxDataSource.FormattingEnabled = true;
            this.ComboBoxDataSource.Location = new System.Drawing.Point(3, 3);
            this.ComboBoxDataSource.Name = "comboBoxDataSource";
            this.ComboBoxDataSource.Size = new System.Drawing.Size(178, 26);
            this.ComboBoxDataSource.TabIndex = 0;
            this.ComboBoxDataSource.SelectedIndexChanged += new EventHandler(this.DataConnectionAvailableConnectionTypeComboBox_SelectedIndexChanged);

            // textBoxConnectionStringTemplate
            this.ConnectionStringTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ConnectionStringTextBox.AutoDisplayScrollBars = false;
            this.ConnectionStringTextBox.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ConnectionStringTextBox.ForeColor = System.Drawing.Color.Black;
            this.ConnectionStringTextBox.Location = new System.Drawing.Point(3, 35);
            this.ConnectionStringTextBox.Name = "TextBoxConnectionStringTemplate";
            this.ConnectionStringTextBox.Size = new System.Drawing.Size(178, 25);
            this.ConnectionStringTextBox.TabIndex = 1;
            this.ConnectionStringTextBox.Visible = false;
            this.ConnectionStringTextBox.KeyDown += new KeyEventHandler(this.TextBoxConnectionStringTemplateKeyDown);

            // buttonEdit
            this.ButtonEdit.FlatStyle = FlatStyle.Flat;
            this.ButtonEdit.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ButtonEdit.ForeColor = System.Drawing.Color.Black;
            this.ButtonEdit.Location = new System.Drawing.Point(187, 35);
            this.ButtonEdit.Name = "buttonEdit";
            this.ButtonEdit.Size = new System.Drawing.Size(75, 23);
            this.ButtonEdit.TabIndex = 2;
            this.ButtonEdit.Text = "buttonEdit";
            this.ButtonEdit.UseCompatibleTextRendering = true;
            this.ButtonEdit.UseVisualStyleBackColor = true;
            this.ButtonEdit.Visible = false;
            this.ButtonEdit.Click += new EventHandler(this.OpenConnectionClick);

            // buttonTest
            this.ButtonTest.FlatStyle = FlatStyle.Flat;
            this.ButtonTest.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ButtonTest.ForeColor = System.Drawing.Color.Black;
            this.ButtonTest.Location = new System.Drawing.Point(187, 3);
            this.ButtonTest.Name = "buttonTest";
            this.ButtonTest.Size = new System.Drawing.Size(75, 23);
            this.ButtonTest.TabIndex = 3;
            this.ButtonTest.Text = "buttonTest";
            this.ButtonTest.UseCompatibleTextRendering = true;
            this.ButtonTest.UseVisualStyleBackColor = true;
            this.ButtonTest.Click += new EventHandler(this.ButtonTestClick);

            // dataConnectionControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "DataConnectionEditor";
            this.Size = new System.Drawing.Size(368, 150);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this has two alternatives. One is a
        /// data-provider entry whose id equals the stored DataProviderId. The other is a
        /// provider-type entry whose fully qualified type name equals the stored descriptor and
        /// whose connection type equals the stored type. A stored descriptor paired with a
        /// different connection type therefore does not match.
        /// </summary>
        private bool MatchConfigItemProperties(DataSourceTypeItem item)
        {
            return item.DataProviderHolder != null && item.DataProviderHolder.DataProviderId == this._dataConnectionConfigItem.DataProviderId ||
                item.DataProviderTypeHolder != null && AssemblyFunctions.GetFullyQualifiedName(item.DataProviderTypeHolder.DataProviderType) == this._dataConnectionConfigItem.ProviderTypeDescriptor &&
                    item.DataProviderTypeHolder.DataConnectionType == this._dataConnectionConfigItem.DataConnectionType;
        }

        /// <summary>
        /// Looser test used as the last fallback: only the connection type must agree, the
        /// descriptor is ignored, and data-provider entries never qualify.
        /// </summary>
        private bool AreDataConnectionTypesCompatible(DataSourceTypeItem item)
        {
            return item.DataProviderTypeHolder != null && item.DataProviderTypeHolder.DataConnectionType == this._dataConnectionConfigItem.DataConnectionType;
        }

        /// <summary>
        /// Editor to open for the selected entry; GetDataConnectionControlType derives it from the
        /// connection type and LaunchConnectionEditor dispatches on it.
        /// </summary>
        private enum EditorKind
        {
            /// <summary>
            /// Produced for data-provider entries and for an empty selection; it hides the text box
            /// and buttons.
            /// </summary>
            None,

            /// <summary>
            /// Fallback for provider types whose connection type has no dedicated mapping.
            /// </summary>
            ConnectionStringPopup,

            /// <summary>
            /// Shared by the Odbc, SqlServer and Oracle connection types, all opened through
            /// LaunchSpecialConnectionDialog.
            /// </summary>
            DataConnectionDialog,

            TextFile,

            Excel,

            SapRfc,

            TextFixedLength,

            AfasProfit,

            Informix,

            DB2,

            VisualFoxPro,

            SnelStart,

            MySql,

            OData,

            Advantage,

            WingsCloud,

            ODataSapCloud,

            CashWin,

            bridaTor,

            PostgreSql,

            SQLite,

            Btrieve,

            XmlGeneric,
        }
    }
}
