/*
 * Login screen of the program. The constructor lays out the controls, applies the translated
 * texts, then fills the language list and decides whether the forgot-password link shows. The
 * button, or Enter in the user-name or password box, runs DoLogin. DoLogin checks the fields
 * locally and calls the authentication service under a wait cursor. On success it raises LoginData
 * and then LoginResult with Success, while each refusal goes through RefuseLogin, which raises
 * Fail. Picking another language hands its code to LanguageSetter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using galvotor.Common.ServiceLayer.Interfaces;
using galvotor.Common.WCFClients;
using galvotor.Library.Language;
using galvotor.Library.Logging;
using galvotor.Collector.UI.Utils;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.WCFClients;
using LanguageObject = galvotor.Library.Language.Objects.Language;
using UILoginResult = galvotor.OffSite.UI.Controls.LoginResult;

namespace galvotor.OffSite.UI.Controls
{
    /// <summary>
    /// The login screen: user name, password, "remember me", the languages kept on this machine
    /// and, while the portal can be reached, the forgot-password link. The authentication service
    /// checks the user; LoginData then carries the service's result and LoginResult the screen's
    /// outcome.
    /// </summary>
    public class Login : ThemeableUserControlBase
    {
        #region Fields

        /// <summary>
        /// Used only to ask whether the service is online when the link's visibility is decided.
        /// </summary>
        private readonly SystemClient _systemClient;
        private readonly IAuthenticationService _authenticationService;

        private System.ComponentModel.IContainer components = null;
        private ThemeableLabel themeableLabel_Username;
        private ThemeableTextBox themeableTextBox_Username;
        private ThemeableLabel themeableLabel_Password;
        private ThemeableTextBox themeableTextBox_Password;
        private ThemeableCheckBox themeableCheckBox_RememberMe;
        private ThemeableButton themeableButton_Login;
        private ThemeableLabel themeableLabel_InvalidCredentials;
        private ThemeableComboBox themeableComboBox_Language;
        private LinkLabel linkLabel_ForgotPassword;

        #endregion

        /// <summary>
        /// InitializeComponent must come first, because UpdateLanguage and
        /// InitializeLanguagesAndLinks both set properties of the controls it creates.
        /// </summary>
        public Login(LanguageClient languageClient, SystemClient systemClient, IAuthenticationService authenticationService)
        {
            _systemClient = systemClient;
            _authenticationService = authenticationService;
            InitializeComponent();
            UpdateLanguage();
            InitializeLanguagesAndLinks();
        }

        #region Events

        /// <summary>
        /// The outcome of a login attempt: Success, or Fail for refused credentials.
        /// </summary>
        public event EventHandler<UILoginResultEventArgs> LoginResult;

        /// <summary>
        /// The authentication service's result of a successful login, with the logged-on user.
        /// </summary>
        public event EventHandler<LoginResultEventArgs> LoginData;

        #endregion

        #region General

        /// <summary>
        /// The forgot-password link needs the portal: offline it stays hidden. The language list
        /// shows the languages kept on this machine; without any it stays hidden.
        /// </summary>
        private void InitializeLanguagesAndLinks()
        {
            linkLabel_ForgotPassword.Visible = _systemClient != null && _systemClient.IsServiceOnline(false);
            // Hidden first, so the early return below leaves it hidden.
            themeableComboBox_Language.Visible = false;

            List<LanguageObject> languages = LanguageManager.GetAvailableLanguagesFromStorage();
            if (languages == null || languages.Count == 0)
            {
                return;
            }

            // Items show their description, while the selected value is the language code.
            themeableComboBox_Language.DisplayMember = nameof(LanguageObject.LanguageDescription);
            themeableComboBox_Language.ValueMember = nameof(LanguageObject.LanguageCode);
            themeableComboBox_Language.DataSource = languages;
            // The current program language is preselected when it is in the list; otherwise the
            // list's own default selection stands.
            LanguageObject current = languages.FirstOrDefault(l => l.LanguageCode == LanguageSetter.GlobalLanguageCode);
            if (current != null)
            {
                themeableComboBox_Language.SelectedItem = current;
            }
            // Subscribed only after binding and preselection, so filling the list does not itself
            // switch the language.
            themeableComboBox_Language.SelectedIndexChanged += ThemeableComboBox_Language_SelectedIndexChanged;
            themeableComboBox_Language.Visible = true;
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            themeableLabel_Username.Text = languageItems.LoginSetTranslationsLabelUsername;
            themeableLabel_Password.Text = languageItems.LoginSetTranslationsLabelPassword;
            themeableCheckBox_RememberMe.Text = languageItems.LoginSetTranslationsLabelRememberMe;
            themeableButton_Login.Text = languageItems.LoginSetTranslationsLoginButtonText;
            themeableLabel_InvalidCredentials.Text = languageItems.LoginLabelInvalidCredentials;
            linkLabel_ForgotPassword.Text = languageItems.LoginLinkForgotPasswordText;
        }

        #endregion

        #region Login

        /// <summary>
        /// An empty user name or password is refused here, without asking the service.
        /// </summary>
        private void DoLogin()
        {
            themeableLabel_InvalidCredentials.Visible = false;
            // Only the user name is trimmed: " user1 " is sent as "user1", while a password made
            // of spaces passes the empty check and is sent as typed.
            string userName = themeableTextBox_Username.Text.Trim();
            string password = themeableTextBox_Password.Text;
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                RefuseLogin();
                return;
            }

            LoginResultEventArgs result;
            // The wait cursor is restored even when the service call throws; the exception itself
            // is not caught here.
            using (new DisposableWaitCursor())
            {
                result = _authenticationService.Login(userName, password, themeableCheckBox_RememberMe.Checked, true);
            }

            // A null result counts as refused, as does any result other than Successful.
            if (result == null || result.Result != LoginResultEnum.Successful)
            {
                RefuseLogin();
                return;
            }

            // LoginData comes first, so its subscribers have the service's result before
            // LoginResult reports Success.
            LoginData?.Invoke(this, result);
            LoginResult?.Invoke(this, new UILoginResultEventArgs(UILoginResult.Success));
        }

        /// <summary>
        /// Shows the invalid-credentials text, empties the password and reports Fail.
        /// </summary>
        private void RefuseLogin()
        {
            themeableLabel_InvalidCredentials.Visible = true;
            themeableTextBox_Password.Text = string.Empty;
            // Focus goes back to the emptied password box for the next try.
            themeableTextBox_Password.Focus();
            // Raised for local checks and service refusals alike, so this event alone does not
            // tell them apart.
            LoginResult?.Invoke(this, new UILoginResultEventArgs(UILoginResult.Fail));
        }

        #endregion

        #region Events handlers

        private void ThemeableButton_Login_Click(object sender, EventArgs e)
        {
            DoLogin();
        }

        /// <summary>
        /// Enter in either box logs in, as the button does.
        /// </summary>
        private void ThemeableTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marks the key as handled, so the Enter key press is not passed on to the text
                // box.
                e.SuppressKeyPress = true;
                DoLogin();
            }
        }

        /// <summary>
        /// The chosen language becomes the program's language at once, for this screen and every
        /// screen after it.
        /// </summary>
        private void ThemeableComboBox_Language_SelectedIndexChanged(object sender, EventArgs e)
        {
            LanguageObject language = themeableComboBox_Language.SelectedItem as LanguageObject;
            // Reselecting the language already in force does nothing.
            if (language != null && language.LanguageCode != LanguageSetter.GlobalLanguageCode)
            {
                LanguageSetter.SetLanguage(this, language.LanguageCode);
            }
        }

        private void LinkLabel_ForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The URL is handed to the shell to open. Any exception on the way is logged and
                // shown to the user as a translated message instead of leaving the handler.
                Process.Start(_authenticationService.UrlForgotPassword);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error("Login: opening the forgot-password page failed", ex);
                MessageBox.Show(LanguageManager.GetTranslatedItem<LanguageItems>(l => l.LoginLinkForgotPasswordClickError, SelectedLanguage));
            }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are disposed by the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs user name, password, remember me, button, link, with the language list
        /// after them. The password box hides its text with the system password character.
        /// </summary>
        private void InitializeComponent()
        {
            themeableComboBox_Language = new ThemeableComboBox();
            themeableLabel_Username = new ThemeableLabel();
            themeableTextBox_Username = new ThemeableTextBox();
            themeableLabel_Password = new ThemeableLabel();
            themeableTextBox_Password = new ThemeableTextBox();
            themeableCheckBox_RememberMe = new ThemeableCheckBox();
            themeableButton_Login = new ThemeableButton();
            themeableLabel_InvalidCredentials = new ThemeableLabel();
            linkLabel_ForgotPassword = new LinkLabel();
            SuspendLayout();
            // 
            // themeableComboBox_Language
            // 
            themeableComboBox_Language.DropDownStyle = ComboBoxStyle.DropDownList;
            themeableComboBox_Language.Location = new System.Drawing.Point(200, 10);
            themeableComboBox_Language.Name = "themeableComboBox_Language";
            themeableComboBox_Language.Size = new System.Drawing.Size(160, 24);
            themeableComboBox_Language.TabIndex = 7;
            // 
            // themeableLabel_Username
            // 
            themeableLabel_Username.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_Username.FontStyle = FontStyleEnum.Normal;
            themeableLabel_Username.Location = new System.Drawing.Point(20, 50);
            themeableLabel_Username.Name = "themeableLabel_Username";
            themeableLabel_Username.Size = new System.Drawing.Size(340, 22);
            // 
            // themeableTextBox_Username
            // 
            themeableTextBox_Username.Location = new System.Drawing.Point(20, 74);
            themeableTextBox_Username.Name = "themeableTextBox_Username";
            themeableTextBox_Username.Size = new System.Drawing.Size(340, 24);
            themeableTextBox_Username.TabIndex = 0;
            themeableTextBox_Username.KeyDown += ThemeableTextBox_KeyDown;
            // 
            // themeableLabel_Password
            // 
            themeableLabel_Password.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_Password.FontStyle = FontStyleEnum.Normal;
            themeableLabel_Password.Location = new System.Drawing.Point(20, 108);
            themeableLabel_Password.Name = "themeableLabel_Password";
            themeableLabel_Password.Size = new System.Drawing.Size(340, 22);
            // 
            // themeableTextBox_Password
            // 
            themeableTextBox_Password.Location = new System.Drawing.Point(20, 132);
            themeableTextBox_Password.Name = "themeableTextBox_Password";
            themeableTextBox_Password.Size = new System.Drawing.Size(340, 24);
            themeableTextBox_Password.TabIndex = 1;
            themeableTextBox_Password.UseSystemPasswordChar = true;
            themeableTextBox_Password.KeyDown += ThemeableTextBox_KeyDown;
            // 
            // themeableCheckBox_RememberMe
            // 
            themeableCheckBox_RememberMe.BackColor = System.Drawing.Color.Transparent;
            themeableCheckBox_RememberMe.Location = new System.Drawing.Point(20, 166);
            themeableCheckBox_RememberMe.Name = "themeableCheckBox_RememberMe";
            themeableCheckBox_RememberMe.Size = new System.Drawing.Size(200, 24);
            themeableCheckBox_RememberMe.TabIndex = 2;
            // 
            // themeableButton_Login
            // 
            themeableButton_Login.Location = new System.Drawing.Point(240, 164);
            themeableButton_Login.Name = "themeableButton_Login";
            themeableButton_Login.Size = new System.Drawing.Size(120, 30);
            themeableButton_Login.TabIndex = 3;
            themeableButton_Login.Click += ThemeableButton_Login_Click;
            // 
            // themeableLabel_InvalidCredentials
            // 
            themeableLabel_InvalidCredentials.BackColor = System.Drawing.Color.Transparent;
            themeableLabel_InvalidCredentials.FontStyle = FontStyleEnum.Normal;
            themeableLabel_InvalidCredentials.ForeColor = System.Drawing.Color.Red;
            themeableLabel_InvalidCredentials.Location = new System.Drawing.Point(20, 204);
            themeableLabel_InvalidCredentials.Name = "themeableLabel_InvalidCredentials";
            themeableLabel_InvalidCredentials.Size = new System.Drawing.Size(340, 22);
            themeableLabel_InvalidCredentials.Visible = false;
            // 
            // linkLabel_ForgotPassword
            // 
            linkLabel_ForgotPassword.BackColor = System.Drawing.Color.Transparent;
            linkLabel_ForgotPassword.Location = new System.Drawing.Point(20, 232);
            linkLabel_ForgotPassword.Name = "linkLabel_ForgotPassword";
            linkLabel_ForgotPassword.Size = new System.Drawing.Size(340, 22);
            linkLabel_ForgotPassword.TabIndex = 4;
            linkLabel_ForgotPassword.LinkClicked += LinkLabel_ForgotPassword_LinkClicked;
            // 
            // Login
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(themeableComboBox_Language);
            Controls.Add(themeableLabel_Username);
            Controls.Add(themeableTextBox_Username);
            Controls.Add(themeableLabel_Password);
            Controls.Add(themeableTextBox_Password);
            Controls.Add(themeableCheckBox_RememberMe);
            Controls.Add(themeableButton_Login);
            Controls.Add(themeableLabel_InvalidCredentials);
            Controls.Add(linkLabel_ForgotPassword);
            Margin = new Padding(0);
            Name = "Login";
            Size = new System.Drawing.Size(380, 270);
            ResumeLayout(false);
        }

        #endregion
    }
}
