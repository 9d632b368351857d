/*
 * Shows a list of offline user-config accounts in a themed grid and raises an event when the user
 * clicks a row's open button. Assigning OfflineUserConfigAccounts triggers the whole display path:
 * an empty or null list shows a message label and hides the grid, while a non-empty one binds the
 * grid and reduces its columns to the name plus the button column. The constructor must run
 * UpdateLanguage before any list is assigned, because the empty-list message reads the language
 * items it loads.
 */
using galvotor.Common.Objects.Account.Collections;
using galvotor.Library.Generics;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableControls;
using DevExpress.XtraGrid.Columns;
using System;
using System.Collections.Generic;
using Icon = galvotor.Common.Resources.Properties.Resources;

namespace galvotor.OffSite.UI.Controls.Account
{
    public class AccountSelection : ThemeableUserControlBase
    {
        #region Fields

        /// <summary>
        /// Loaded by UpdateLanguage and later read by ShowNoAccountSummariesMessage, so it must be
        /// set before an empty list is assigned.
        /// </summary>
        private galvotor.OffSite.UI.LanguageItems _LanguageItems;
        /// <summary>
        /// Backing delegate for the explicit event accessors; SelectAccount invokes it directly.
        /// </summary>
        private EventHandler<OfflineUserConfigAccountSelectedEventArgs> _OfflineUserConfigAccountSelected;
        private List<OfflineUserConfigAccount> _UserConfigAccountSummaries;
        /// <summary>
        /// Holds the column field name of OfflineUserConfigAccount.Name, which BindAccounts uses to
        /// pick the one visible data column.
        /// </summary>
        private readonly string _PropertyName;

        private System.ComponentModel.IContainer components = null;
        private DataGridContainerWithToolbar dataGridContainerWithToolbar;
        private ThemeableLabel themeableLabel_SelectAccount;
        private ThemeableLabel themeableLabel_NoAccounts;

        #endregion

        public AccountSelection()
        {
            // Computed before InitializeComponent so the name is available before any binding can
            // happen.
            _PropertyName = ReflectionHelper.GetPropertyNameFromExpression<OfflineUserConfigAccount>(m => m.Name);
            InitializeComponent();
            // Must follow InitializeComponent because it writes to the select-account label
            // created there.
            UpdateLanguage();
            InitializeStyle();
        }

        #region Events

        public event EventHandler<OfflineUserConfigAccountSelectedEventArgs> OfflineUserConfigAccountSelected
        {
            add => _OfflineUserConfigAccountSelected += value;
            remove => _OfflineUserConfigAccountSelected -= value;
        }

        #endregion

        #region General

        private void InitializeStyle()
        {
            dataGridContainerWithToolbar.GridBorderWidth = 2;
            dataGridContainerWithToolbar.Padding = new System.Windows.Forms.Padding(2);
            dataGridContainerWithToolbar.ShowAutoFilterRow = true;
            // Turns the IsOpen field into a button column with a folder icon; BindAccounts leaves
            // this column untouched.
            dataGridContainerWithToolbar.SetRowButtonColumn(nameof(OfflineUserConfigAccount.IsOpen), Icon.folder_26px, null);
            dataGridContainerWithToolbar.RowButtonClick += DataGridContainerWithToolbar_RowButtonClick;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            _LanguageItems = LanguageManager.Language<galvotor.OffSite.UI.LanguageItems>(SelectedLanguage);
            themeableLabel_SelectAccount.Text = _LanguageItems.AccountLabelSelectAnAccount;
        }

        #endregion

        #region Properties

        public List<OfflineUserConfigAccount> OfflineUserConfigAccounts
        {
            get => _UserConfigAccountSummaries;
            set
            {
                // Every assignment, including null, immediately refreshes what is shown.
                _UserConfigAccountSummaries = value;
                AddAccountSummariesToGrid();
            }
        }

        #endregion

        #region Theme

        protected override void SetTheme(Library.UI.Style.Theme.ITheme theme)
        {
            base.SetTheme(theme);
            // Runs after the base theme is applied, so the heading font takes precedence over the
            // base theme's font on this label.
            themeableLabel_SelectAccount.Font = Theme.Heading1;
        }

        #endregion

        #region Data

        /// <summary>
        /// With a null or zero-count list, the grid is hidden and only the message is shown;
        /// otherwise the grid is made visible and rebound.
        /// </summary>
        private void AddAccountSummariesToGrid()
        {
            if (_UserConfigAccountSummaries == null || _UserConfigAccountSummaries.Count == 0)
            {
                ShowNoAccountSummariesMessage();
            }
            else
            {
                ShowAccounts();
            }
        }

        private void ShowAccounts()
        {
            themeableLabel_NoAccounts.Visible = false;
            dataGridContainerWithToolbar.Visible = true;
            BindAccounts();
        }

        private void BindAccounts()
        {
            if (_UserConfigAccountSummaries == null)
            {
                return;
            }

            dataGridContainerWithToolbar.SetDataSource(_UserConfigAccountSummaries);

            // Remove or rename the columns to show.
            foreach (GridColumn column in dataGridContainerWithToolbar.GridView.Columns)
            {
                // Skip the button column:
                if (column.FieldName == nameof(OfflineUserConfigAccount.IsOpen))
                {
                    continue;
                }

                // For example, with columns Name, IsOpen and Id, Name gets a translated caption
                // and becomes the first sort column, IsOpen stays as the button column, and Id is
                // hidden.
                if (column.FieldName == _PropertyName)
                {
                    // Adjust column captions.
                    column.Caption = LanguageManager.GetTranslatedItem<LanguageItems>(lang => lang.AccountSelectionAccountName, SelectedLanguage);
                    column.SortIndex = 0;
                }
                else
                {
                    column.Visible = false;
                }
            }
        }

        #endregion

        #region Events

        private void DataGridContainerWithToolbar_RowButtonClick(object sender, RowButtonEventArgs e)
        {
            // The row arrives untyped; a row that is not an account is ignored and raises no
            // event.
            OfflineUserConfigAccount account = e.Row as OfflineUserConfigAccount;
            if (account == null)
            {
                return;
            }

            SelectAccount(account);
        }

        private void SelectAccount(OfflineUserConfigAccount accountSummary)
        {
            // Without subscribers, selection does nothing.
            if (_OfflineUserConfigAccountSelected != null)
            {
                _OfflineUserConfigAccountSelected(this, new OfflineUserConfigAccountSelectedEventArgs(accountSummary));
            }
        }

        #endregion

        #region View Mode

        private void ShowNoAccountSummariesMessage()
        {
            // Throws if _LanguageItems were still null, which the constructor's UpdateLanguage
            // call prevents.
            themeableLabel_NoAccounts.Text = _LanguageItems.AccountShowNoAccountSummaryLabel;
            themeableLabel_NoAccounts.Visible = true;
            dataGridContainerWithToolbar.Visible = false;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container only when disposing explicitly, then always defers to
        /// the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the child controls are configured. The grid is anchored on all
        /// sides so it grows with the control. The no-accounts label fills the control and starts
        /// hidden until an empty list is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            dataGridContainerWithToolbar = new DataGridContainerWithToolbar();
            themeableLabel_SelectAccount = new ThemeableLabel();
            themeableLabel_NoAccounts = new ThemeableLabel();
            SuspendLayout();
            // 
            // dataGridContainerWithToolbar
            // 
            dataGridContainerWithToolbar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGridContainerWithToolbar.BackColor = System.Drawing.Color.Transparent;
            dataGridContainerWithToolbar.Font = new System.Drawing.Font(StringTable.cc(-524051090), 10f);
            dataGridContainerWithToolbar.ForeColor = System.Drawing.Color.Black;
            dataGridContainerWithToolbar.Location = new System.Drawing.Point(25, 60);
            dataGridContainerWithToolbar.Margin = new System.Windows.Forms.Padding(0);
            dataGridContainerWithToolbar.Name = StringTable.cc(-524051073);
            dataGridContainerWithToolbar.Size = new System.Drawing.Size(444, 195);
            dataGridContainerWithToolbar.TabIndex = 0;
            // 
            // themeableLabel_SelectAccount
            // 
            themeableLabel_SelectAccount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            themeableLabel_SelectAccount.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_SelectAccount.Font = new System.Drawing.Font(StringTable.cc(-524051090), 10f);
            themeableLabel_SelectAccount.FontStyle = FontStyleEnum.Normal;
            themeableLabel_SelectAccount.ForeColor = System.Drawing.Color.Black;
            themeableLabel_SelectAccount.Location = new System.Drawing.Point(20, 20);
            themeableLabel_SelectAccount.Margin = new System.Windows.Forms.Padding(0);
            themeableLabel_SelectAccount.Name = StringTable.cc(-524051188);
            themeableLabel_SelectAccount.Size = new System.Drawing.Size(449, 40);
            themeableLabel_SelectAccount.TabIndex = 1;
            themeableLabel_SelectAccount.Text = StringTable.cc(-524051171);
            // 
            // themeableLabel_NoAccounts
            // 
            themeableLabel_NoAccounts.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_NoAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
            themeableLabel_NoAccounts.Font = new System.Drawing.Font(StringTable.cc(-524051090), 10f);
            themeableLabel_NoAccounts.FontStyle = FontStyleEnum.Normal;
            themeableLabel_NoAccounts.ForeColor = System.Drawing.Color.Black;
            themeableLabel_NoAccounts.Location = new System.Drawing.Point(50, 50);
            themeableLabel_NoAccounts.Margin = new System.Windows.Forms.Padding(0);
            themeableLabel_NoAccounts.Name = StringTable.cc(-524051164);
            themeableLabel_NoAccounts.Size = new System.Drawing.Size(449, 40);
            themeableLabel_NoAccounts.TabIndex = 1;
            themeableLabel_NoAccounts.Text = StringTable.cc(-524051145);
            themeableLabel_NoAccounts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            themeableLabel_NoAccounts.Visible = false;
            // 
            // AccountSelection
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            Controls.Add(dataGridContainerWithToolbar);
            Controls.Add(themeableLabel_SelectAccount);
            Controls.Add(themeableLabel_NoAccounts);
            Font = new System.Drawing.Font(StringTable.cc(-524051090), 12f);
            ForeColor = System.Drawing.Color.Black;
            Margin = new System.Windows.Forms.Padding(0);
            Name = StringTable.cc(-524051003);
            Padding = new System.Windows.Forms.Padding(20);
            Size = new System.Drawing.Size(489, 275);
            ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Carries the account whose open button was clicked to OfflineUserConfigAccountSelected
    /// subscribers.
    /// </summary>
    public class OfflineUserConfigAccountSelectedEventArgs : EventArgs
    {
        private OfflineUserConfigAccount _Account;

        public OfflineUserConfigAccountSelectedEventArgs(OfflineUserConfigAccount accountSummary)
        {
            _Account = accountSummary;
        }

        /// <summary>
        /// Read-only; the account is fixed when the arguments are created.
        /// </summary>
        public OfflineUserConfigAccount OfflineUserConfigAccount
        {
            get => _Account;
        }
    }
}
