/*
 * Shows the contracts of a list of OfflineContractConfig in a grid and reports the one the user
 * picks. Assigning ContractConfigs disposes the previous row objects and builds one row per config
 * that has a contract, sorted by contract number. It binds them and hides every column but number
 * and description; a null or empty list shows the no-contracts label instead. A start-button click
 * or a double click maps the row back to its config by contract Id and raises ConfigSelected. The
 * control owns the row objects and disposes them on every rebind and in Dispose.
 */
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.OffSite.Objects.Views;
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Generic;
using System.Linq;
using Icon = galvotor.Common.Resources.Properties.Resources;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// The contracts of the selected account, one row each with its number, description and run
    /// state; the row's start button or a double click chooses the contract (ConfigSelected).
    /// </summary>
    public class ContractSelection : ThemeableUserControlBase
    {
        #region Fields

        /// <summary>
        /// The unbound column of the start buttons.
        /// </summary>
        private const string StartButtonColumn = "StartContract";

        /// <summary>
        /// Handed to each row object as it is built.
        /// </summary>
        private readonly IAccountService _AccountService;
        /// <summary>
        /// Backing delegate of ConfigSelected; it is raised only from SelectContract, and nothing
        /// happens when it has no subscribers.
        /// </summary>
        private EventHandler<OfflineConfigSelectedEventArgs> _ConfigSelected;
        private List<OfflineContractConfig> _ContractConfigs;
        /// <summary>
        /// Starts empty so the first DisposeRows has nothing to release.
        /// </summary>
        private List<ContractConfigItemsForContractSelection> _Rows = new List<ContractConfigItemsForContractSelection>();

        private System.ComponentModel.IContainer components = null;
        private DataGridContainerWithToolbar dataGridContainerWithToolbar;
        private ThemeableLabel themeableLabel_SelectContract;
        private ThemeableLabel themeableLabel_NoContracts;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, since UpdateLanguage and InitializeStyle set
        /// properties of the controls it creates.
        /// </summary>
        public ContractSelection(IAccountService accountService)
        {
            _AccountService = accountService;
            InitializeComponent();
            UpdateLanguage();
            InitializeStyle();
        }

        #region Events

        public event EventHandler<OfflineConfigSelectedEventArgs> ConfigSelected
        {
            add => _ConfigSelected += value;
            remove => _ConfigSelected -= value;
        }

        #endregion

        #region General

        private void InitializeStyle()
        {
            dataGridContainerWithToolbar.GridBorderWidth = 2;
            dataGridContainerWithToolbar.Padding = new System.Windows.Forms.Padding(2);
            dataGridContainerWithToolbar.ShowAutoFilterRow = true;
            dataGridContainerWithToolbar.SetRowButtonColumn(StartButtonColumn, Icon.forward_25px, null);
            // The handlers are attached once here, so rebinding the grid does not add them again.
            dataGridContainerWithToolbar.RowButtonClick += DataGridContainerWithToolbar_RowButtonClick;
            dataGridContainerWithToolbar.RowDoubleClick += DataGridContainerWithToolbar_RowDoubleClick;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            // Only the two labels are translated here; the grid captions are set in
            // AddContractsToGrid and so follow the language in force at the last rebind.
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            themeableLabel_SelectContract.Text = languageItems.ContractSelectionSelectContractLabel;
            themeableLabel_NoContracts.Text = languageItems.ContractSelectionNoContractsAvailable;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every assignment rebinds the grid.
        /// </summary>
        public List<OfflineContractConfig> ContractConfigs
        {
            get => _ContractConfigs;
            set
            {
                // Assigning the same list again still disposes the rows and builds new ones.
                _ContractConfigs = value;
                AddContractsToGrid();
            }
        }

        #endregion

        #region Theme

        protected override void SetTheme(Library.UI.Style.Theme.ITheme theme)
        {
            base.SetTheme(theme);
            themeableLabel_SelectContract.Font = Theme.Heading1;
        }

        #endregion

        #region Data

        private void AddContractsToGrid()
        {
            // Old rows are released before the empty check, so clearing the list also releases the
            // rows built for the previous list.
            DisposeRows();
            if (_ContractConfigs == null || _ContractConfigs.Count == 0)
            {
                themeableLabel_NoContracts.Visible = true;
                dataGridContainerWithToolbar.Visible = false;
                return;
            }

            themeableLabel_NoContracts.Visible = false;
            dataGridContainerWithToolbar.Visible = true;
            // Null configs and configs without a contract are dropped, so a non-empty list holding
            // only those shows an empty grid, not the no-contracts label. Contracts numbered 20
            // and 10 appear as 10 then 20.
            _Rows = _ContractConfigs
                .Where(c => c?.Contract != null)
                .OrderBy(c => c.Contract.ContractNumber)
                .Select(c => new ContractConfigItemsForContractSelection(c.Contract, _AccountService))
                .ToList();
            dataGridContainerWithToolbar.SetDataSource(_Rows);

            // Only the number and the description are shown, with translated captions.
            foreach (GridColumn column in dataGridContainerWithToolbar.GridView.Columns)
            {
                if (column.FieldName == StartButtonColumn)
                {
                    continue;
                }

                if (column.FieldName == nameof(ContractConfigItemsForContractSelection.ContractNumber))
                {
                    column.Caption = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ContractSelectionContractNumber, SelectedLanguage);
                }
                else if (column.FieldName == nameof(ContractConfigItemsForContractSelection.Description))
                {
                    column.Caption = LanguageManager.GetTranslatedItem<LanguageItems>(l => l.ContractSelectionContractDescription, SelectedLanguage);
                }
                else
                {
                    // Any other column the grid created for the row class is hidden.
                    column.Visible = false;
                }
            }
        }

        /// <summary>
        /// The rows watch their contract's status file until they are disposed. The list stays as
        /// it is, since the grid may still show it.
        /// </summary>
        private void DisposeRows()
        {
            foreach (ContractConfigItemsForContractSelection row in _Rows)
            {
                row.Dispose();
            }
            _Rows = new List<ContractConfigItemsForContractSelection>();
        }

        #endregion

        #region Events handlers

        private void DataGridContainerWithToolbar_RowButtonClick(object sender, RowButtonEventArgs e)
        {
            // A row of another type casts to null, and SelectContract then raises nothing.
            SelectContract(e.Row as ContractConfigItemsForContractSelection);
        }

        private void DataGridContainerWithToolbar_RowDoubleClick(object sender, RowEventArgs e)
        {
            SelectContract(e.Row as ContractConfigItemsForContractSelection);
        }

        /// <summary>
        /// Raises ConfigSelected with the configuration of the row's contract.
        /// </summary>
        private void SelectContract(ContractConfigItemsForContractSelection row)
        {
            // The config is found again by matching its contract Id to the row's Id. The first
            // match wins, and a row whose config is no longer in the list raises nothing.
            OfflineContractConfig contractConfig = row == null ? null : _ContractConfigs?.FirstOrDefault(c => c?.Contract?.Id == row.Id);
            if (contractConfig != null && _ConfigSelected != null)
            {
                _ConfigSelected(this, new OfflineConfigSelectedEventArgs(contractConfig));
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the control also releases the row objects it still holds.
                DisposeRows();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The no-contracts label fills the control and starts hidden. The grid, anchored on all
        /// four sides, grows with the control below the title.
        /// </summary>
        private void InitializeComponent()
        {
            dataGridContainerWithToolbar = new DataGridContainerWithToolbar();
            themeableLabel_SelectContract = new ThemeableLabel();
            themeableLabel_NoContracts = new ThemeableLabel();
            SuspendLayout();
            // 
            // dataGridContainerWithToolbar
            // 
            dataGridContainerWithToolbar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGridContainerWithToolbar.BackColor = System.Drawing.Color.Transparent;
            dataGridContainerWithToolbar.ForeColor = System.Drawing.Color.Black;
            dataGridContainerWithToolbar.Location = new System.Drawing.Point(25, 60);
            dataGridContainerWithToolbar.Margin = new System.Windows.Forms.Padding(0);
            dataGridContainerWithToolbar.Name = "dataGridContainerWithToolbar";
            dataGridContainerWithToolbar.Size = new System.Drawing.Size(444, 195);
            dataGridContainerWithToolbar.TabIndex = 0;
            // 
            // themeableLabel_SelectContract
            // 
            themeableLabel_SelectContract.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            themeableLabel_SelectContract.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_SelectContract.FontStyle = FontStyleEnum.Normal;
            themeableLabel_SelectContract.ForeColor = System.Drawing.Color.Black;
            themeableLabel_SelectContract.Location = new System.Drawing.Point(20, 20);
            themeableLabel_SelectContract.Margin = new System.Windows.Forms.Padding(0);
            themeableLabel_SelectContract.Name = "themeableLabel_SelectContract";
            themeableLabel_SelectContract.Size = new System.Drawing.Size(449, 40);
            themeableLabel_SelectContract.TabIndex = 1;
            // 
            // themeableLabel_NoContracts
            // 
            themeableLabel_NoContracts.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_NoContracts.Dock = System.Windows.Forms.DockStyle.Fill;
            themeableLabel_NoContracts.FontStyle = FontStyleEnum.Normal;
            themeableLabel_NoContracts.ForeColor = System.Drawing.Color.Black;
            themeableLabel_NoContracts.Margin = new System.Windows.Forms.Padding(0);
            themeableLabel_NoContracts.Name = "themeableLabel_NoContracts";
            themeableLabel_NoContracts.TabIndex = 1;
            themeableLabel_NoContracts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            themeableLabel_NoContracts.Visible = false;
            // 
            // ContractSelection
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(dataGridContainerWithToolbar);
            Controls.Add(themeableLabel_SelectContract);
            Controls.Add(themeableLabel_NoContracts);
            ForeColor = System.Drawing.Color.Black;
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ContractSelection";
            Padding = new System.Windows.Forms.Padding(20);
            Size = new System.Drawing.Size(489, 275);
            ResumeLayout(false);
        }

        #endregion
    }
}
