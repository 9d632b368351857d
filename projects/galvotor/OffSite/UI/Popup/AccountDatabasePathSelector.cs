/*
 * Shows a modal dialog for one offline account where the user resolves its database folder in one
 * of three ways: pick an existing folder, name a new one, or promote the database already in the
 * configured folder. The caller sets OfflineUserConfigAccount, which fills the path box and
 * rebuilds the explanation through UpdateForm, and then shows the dialog. The OK handler checks
 * the choice against the account service and closes the form by setting DialogResult. The caller
 * then reads SelectedPath.
 */
using System;
using System.IO;
using System.Windows.Forms;
using galvotor.Common.Objects.Account.Collections;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.Language;
using galvotor.Library.Logging;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.OffSite.UI.Popup
{
    /// <summary>
    /// Asks for the folder of an account's database when the configured one is missing or holds
    /// another database. The result tells the caller what to do with SelectedPath: OK for an
    /// existing database folder (checked again by the caller), Ignore for a new folder in which
    /// the account database is to be created, Cancel to leave the account closed.
    /// </summary>
    public class AccountDatabasePathSelector : ThemeableFormBase
    {
        #region Fields

        /// <summary>
        /// The account service decides whether the promote option is shown and checks chosen
        /// folders. The system and authentication clients are only passed on when promoting.
        /// </summary>
        private readonly IAccountService _accountService;
        private readonly SystemClient _systemClient;
        private readonly IAuthenticationService _authenticationService;
        /// <summary>
        /// Stays null until the caller sets the property, and while it is null the OK button is
        /// disabled.
        /// </summary>
        private OfflineUserConfigAccount _offlineUserConfigAccount;

        private System.ComponentModel.IContainer components = null;
        private ThemeableLabel themeableLabel1;
        private ThemeableRadioButton themeableRadioButton_SelectExisting;
        private ThemeableRadioButton themeableRadioButton_CreateNew;
        private ThemeableRadioButton themeableRadioButton_PromoteExisting;
        private ThemeableTextBox themeableTextBox_Path;
        private ThemeableButton themeableButton_Browse;
        private ThemeableLabel themeableLabel_Error;
        private ThemeableButton themeableButton_Ok;
        private ThemeableButton themeableButton_Cancel;

        #endregion

        /// <summary>
        /// Controls are created before UpdateLanguage because it writes their texts. No account is
        /// set yet, so UpdateForm shows the no-account text and disables OK.
        /// </summary>
        public AccountDatabasePathSelector(IAccountService accountService, SystemClient systemClient, IAuthenticationService authenticationService)
        {
            _accountService = accountService;
            _systemClient = systemClient;
            _authenticationService = authenticationService;
            InitializeComponent();
            UpdateLanguage();
        }

        #region Properties

        /// <summary>
        /// The account whose database folder is asked for; its current folder is offered first.
        /// </summary>
        public OfflineUserConfigAccount OfflineUserConfigAccount
        {
            get => _offlineUserConfigAccount;
            // Replaces whatever is in the path box with the account's configured folder, or clears
            // it for a null account or null path. It then reruns UpdateForm so the label, OK
            // button and promote option follow the new account.
            set
            {
                _offlineUserConfigAccount = value;
                themeableTextBox_Path.Text = value?.AccountDatabasePath ?? string.Empty;
                UpdateForm();
            }
        }

        /// <summary>
        /// The folder chosen with OK or Ignore.
        /// </summary>
        public string SelectedPath { get; private set; }

        #endregion

        #region General

        /// <summary>
        /// The option texts are set before UpdateForm runs because the explanation label quotes the
        /// create-new option text.
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            Text = languageItems.CollectorUiPopupAccountDatabasePathSelectorText;
            themeableRadioButton_SelectExisting.Text = languageItems.CollectorUiPopupAccountDatabasePathSelectorOptionSelectExisting;
            themeableRadioButton_CreateNew.Text = languageItems.CollectorUiPopupAccountDatabasePathSelectorOptionCreateNew;
            themeableRadioButton_PromoteExisting.Text = languageItems.CollectorUiPopupAccountDatabasePathSelectorOptionPromoteExisting;
            UpdateForm();
        }

        /// <summary>
        /// Explains why a folder is asked for. Promoting is offered only when the configured
        /// folder holds this account's database (with another database id).
        /// </summary>
        private void UpdateForm()
        {
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            string createNew = languageItems.CollectorUiPopupAccountDatabasePathSelectorOptionCreateNew;
            // Without an account there is nothing to check, so OK stays disabled and the promote
            // option stays hidden.
            if (_offlineUserConfigAccount == null)
            {
                themeableLabel1.Text = languageItems.CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextAccountSummaryNull;
                themeableRadioButton_PromoteExisting.Visible = false;
                themeableButton_Ok.Enabled = false;
                return;
            }

            themeableButton_Ok.Enabled = true;
            // One message covers an account with no configured folder, the other names the
            // configured folder. Both name the account and the create-new option.
            if (string.IsNullOrEmpty(_offlineUserConfigAccount.AccountDatabasePath))
            {
                themeableLabel1.Text = string.Format(languageItems.CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextAccountDatabasePathNull,
                    _offlineUserConfigAccount.Name, createNew);
            }
            else
            {
                themeableLabel1.Text = string.Format(languageItems.CollectorUiPopupAccountDatabasePathSelectorUpdateFormThemeableLabel1TextWhenOk,
                    _offlineUserConfigAccount.AccountDatabasePath, _offlineUserConfigAccount.Name, createNew);
            }

            // Recomputed on every update, so switching to an account whose folder check fails
            // hides the option again. Without an account service it is never shown.
            themeableRadioButton_PromoteExisting.Visible = _accountService != null
                && _accountService.IsValidAccountPath(_offlineUserConfigAccount.AccountId, _offlineUserConfigAccount.AccountDatabasePath);
        }

        /// <summary>
        /// The message stays visible until the next OK click hides it.
        /// </summary>
        private void ShowError(string error)
        {
            themeableLabel_Error.Text = error;
            themeableLabel_Error.Visible = true;
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// The browser opens at the typed path, and its choice replaces the text only when it ends
        /// with OK. The using block disposes it either way.
        /// </summary>
        private void ThemeableButton_Browse_Click(object sender, EventArgs e)
        {
            using (var dialog = new ThemeableFolderBrowserWithInput { ShowFullPathInEditBox = true, SelectedPath = themeableTextBox_Path.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    themeableTextBox_Path.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Checks the folder for the chosen option and closes with its result: an existing
        /// database folder with OK, a new folder (existing, without this account's database) with
        /// Ignore, the promoted current database with OK.
        /// </summary>
        private void ThemeableButton_Ok_Click(object sender, EventArgs e)
        {
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            // Hiding the previous error first means only the message for this attempt is shown.
            themeableLabel_Error.Visible = false;
            // Surrounding spaces are dropped, so " C:\Data " is checked as "C:\Data".
            string path = themeableTextBox_Path.Text.Trim();
            string accountId = _offlineUserConfigAccount.AccountId;

            // Promoting works on the configured database and ignores the typed path.
            if (themeableRadioButton_PromoteExisting.Checked)
            {
                try
                {
                    // On success the configured folder becomes the result. A false return falls
                    // through to the invalid-folder message below.
                    if (_accountService.PromoteDatabaseIdToActual(_offlineUserConfigAccount, _systemClient, _authenticationService))
                    {
                        SelectedPath = _offlineUserConfigAccount.AccountDatabasePath;
                        DialogResult = DialogResult.OK;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // The dialog stays open after a failure, with the exception logged and its
                    // message shown, so the user can choose another option.
                    Logger.Instance.Error("AccountDatabasePathSelector: promoting the database failed", ex);
                    ShowError(ex.Message);
                    return;
                }

                ShowError(languageItems.CollectorUiPopupAccountDatabasePathSelectorSelectExistingDatabasePathLabelErrorFolderInvalid);
                return;
            }

            // Both remaining options need an existing folder, so an empty path or a missing
            // directory stops here before the account service is asked.
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                ShowError(languageItems.CollectorUiPopupAccountDatabasePathSelectorSelectNewDatabasePathLabelErrorDirectoryUnavailable);
                return;
            }

            // Checked once and read in opposite ways: create-new needs a folder without this
            // account's database, and select-existing needs one with it.
            bool holdsAccountDatabase = _accountService.IsValidAccountPath(accountId, path);
            if (themeableRadioButton_CreateNew.Checked)
            {
                if (holdsAccountDatabase)
                {
                    ShowError(languageItems.CollectorUiPopupAccountDatabasePathSelectorSelectNewDatabasePathLabelErrorDirectoryPathAlreadyInUse);
                    return;
                }

                SelectedPath = path;
                // Ignore rather than OK tells the caller the database still has to be created in
                // this folder. Setting DialogResult closes the modal form.
                DialogResult = DialogResult.Ignore;
                return;
            }

            // Only the select-existing option reaches this point, and it is checked by default.
            if (!holdsAccountDatabase)
            {
                ShowError(languageItems.CollectorUiPopupAccountDatabasePathSelectorSelectExistingDatabasePathLabelErrorFolderInvalid);
                return;
            }

            SelectedPath = path;
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form release itself
        /// and its controls.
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
        /// Select-existing starts checked, and the promote option and error label start hidden.
        /// Enter clicks OK. Escape or Cancel closes with Cancel without running a handler, which
        /// leaves SelectedPath untouched.
        /// </summary>
        private void InitializeComponent()
        {
            themeableLabel1 = new ThemeableLabel();
            themeableRadioButton_SelectExisting = new ThemeableRadioButton();
            themeableRadioButton_CreateNew = new ThemeableRadioButton();
            themeableRadioButton_PromoteExisting = new ThemeableRadioButton();
            themeableTextBox_Path = new ThemeableTextBox();
            themeableButton_Browse = new ThemeableButton();
            themeableLabel_Error = new ThemeableLabel();
            themeableButton_Ok = new ThemeableButton();
            themeableButton_Cancel = new ThemeableButton();
            SuspendLayout();
            // 
            // themeableLabel1
            // 
            themeableLabel1.FontStyle = FontStyleEnum.Normal;
            themeableLabel1.Location = new System.Drawing.Point(20, 20);
            themeableLabel1.Name = "themeableLabel1";
            themeableLabel1.Size = new System.Drawing.Size(540, 80);
            // 
            // themeableRadioButton_SelectExisting
            // 
            themeableRadioButton_SelectExisting.Checked = true;
            themeableRadioButton_SelectExisting.Location = new System.Drawing.Point(20, 105);
            themeableRadioButton_SelectExisting.Name = "themeableRadioButton_SelectExisting";
            themeableRadioButton_SelectExisting.Size = new System.Drawing.Size(540, 24);
            themeableRadioButton_SelectExisting.TabIndex = 0;
            themeableRadioButton_SelectExisting.TabStop = true;
            // 
            // themeableRadioButton_CreateNew
            // 
            themeableRadioButton_CreateNew.Location = new System.Drawing.Point(20, 132);
            themeableRadioButton_CreateNew.Name = "themeableRadioButton_CreateNew";
            themeableRadioButton_CreateNew.Size = new System.Drawing.Size(540, 24);
            themeableRadioButton_CreateNew.TabIndex = 1;
            // 
            // themeableRadioButton_PromoteExisting
            // 
            themeableRadioButton_PromoteExisting.Location = new System.Drawing.Point(20, 159);
            themeableRadioButton_PromoteExisting.Name = "themeableRadioButton_PromoteExisting";
            themeableRadioButton_PromoteExisting.Size = new System.Drawing.Size(540, 24);
            themeableRadioButton_PromoteExisting.TabIndex = 2;
            themeableRadioButton_PromoteExisting.Visible = false;
            // 
            // themeableTextBox_Path
            // 
            themeableTextBox_Path.Location = new System.Drawing.Point(20, 192);
            themeableTextBox_Path.Name = "themeableTextBox_Path";
            themeableTextBox_Path.Size = new System.Drawing.Size(490, 24);
            themeableTextBox_Path.TabIndex = 3;
            // 
            // themeableButton_Browse
            // 
            themeableButton_Browse.Location = new System.Drawing.Point(520, 190);
            themeableButton_Browse.Name = "themeableButton_Browse";
            themeableButton_Browse.Size = new System.Drawing.Size(40, 28);
            themeableButton_Browse.TabIndex = 4;
            themeableButton_Browse.Text = "...";
            themeableButton_Browse.Click += ThemeableButton_Browse_Click;
            // 
            // themeableLabel_Error
            // 
            themeableLabel_Error.FontStyle = FontStyleEnum.Normal;
            themeableLabel_Error.ForeColor = System.Drawing.Color.Red;
            themeableLabel_Error.Location = new System.Drawing.Point(20, 224);
            themeableLabel_Error.Name = "themeableLabel_Error";
            themeableLabel_Error.Size = new System.Drawing.Size(540, 40);
            themeableLabel_Error.Visible = false;
            // 
            // themeableButton_Ok
            // 
            themeableButton_Ok.Location = new System.Drawing.Point(360, 270);
            themeableButton_Ok.Name = "themeableButton_Ok";
            themeableButton_Ok.Size = new System.Drawing.Size(95, 30);
            themeableButton_Ok.TabIndex = 5;
            themeableButton_Ok.Text = "OK";
            themeableButton_Ok.Click += ThemeableButton_Ok_Click;
            // 
            // themeableButton_Cancel
            // 
            themeableButton_Cancel.DialogResult = DialogResult.Cancel;
            themeableButton_Cancel.Location = new System.Drawing.Point(465, 270);
            themeableButton_Cancel.Name = "themeableButton_Cancel";
            themeableButton_Cancel.Size = new System.Drawing.Size(95, 30);
            themeableButton_Cancel.TabIndex = 6;
            themeableButton_Cancel.Text = "Cancel";
            // 
            // AccountDatabasePathSelector
            // 
            AcceptButton = themeableButton_Ok;
            CancelButton = themeableButton_Cancel;
            ClientSize = new System.Drawing.Size(580, 315);
            Controls.Add(themeableLabel1);
            Controls.Add(themeableRadioButton_SelectExisting);
            Controls.Add(themeableRadioButton_CreateNew);
            Controls.Add(themeableRadioButton_PromoteExisting);
            Controls.Add(themeableTextBox_Path);
            Controls.Add(themeableButton_Browse);
            Controls.Add(themeableLabel_Error);
            Controls.Add(themeableButton_Ok);
            Controls.Add(themeableButton_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AccountDatabasePathSelector";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        #endregion
    }
}
