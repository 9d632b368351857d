/*
 * Resolves a contract's private key through GetPrivateKey. It either returns a fresh key without
 * showing anything, or stores the expected hash and hash function, fills in the offered key and
 * shows itself modally. The OK handler accepts the typed key only when its hash equals the stored
 * one, and the new-key button generates a key instead. The returned result and NewKey tell the
 * caller which of these happened.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;
using galvotor.OffSite.ServiceLayer.Interfaces.Contract;

namespace galvotor.OffSite.UI.Popup
{
    /// <summary>
    /// Gives the contract service the private key of a contract's data when this computer holds
    /// none that matches the contract's key hash. A contract without a key gets a new one at once;
    /// otherwise the user enters the key (OK when its hash matches) or creates a new one (Ignore).
    /// </summary>
    public class ContractKeySelector : ThemeableFormBase, IContractKeySelector
    {
        #region Fields

        /// <summary>
        /// GetPrivateKey sets both fields before the form is shown and the OK handler reads them.
        /// The immediate-creation path leaves them unset.
        /// </summary>
        private Func<string, string> _hashMethod;
        private string _currentKeyHash;

        private System.ComponentModel.IContainer components = null;
        private ThemeableLabel themeableLabel1;
        private ThemeableTextBox themeableTextBox_Key;
        private ThemeableLabel themeableLabel_Error;
        private ThemeableButton themeableButton_NewKey;
        private ThemeableButton themeableButton_Ok;
        private ThemeableButton themeableButton_Cancel;

        #endregion

        public ContractKeySelector()
        {
            InitializeComponent();
            UpdateLanguage();
        }

        /// <summary>
        /// The key chosen with OK or Ignore.
        /// </summary>
        public string NewKey { get; private set; }

        /// <summary>
        /// Asks for the key whose hash is currentKeyHash, offering currentKey; with
        /// immediatelyCreateNew a new key is made without asking.
        /// </summary>
        public DialogResult GetPrivateKey(string currentKeyHash, Func<string, string> hashMethod, bool immediatelyCreateNew = false, string currentKey = null)
        {
            // Immediate creation returns OK rather than Ignore, and it never shows the form or
            // stores the hash.
            if (immediatelyCreateNew)
            {
                NewKey = CreateNewKey();
                return DialogResult.OK;
            }

            _currentKeyHash = currentKeyHash;
            _hashMethod = hashMethod;
            // A null current key leaves the box empty. ShowDialog blocks until a handler or Cancel
            // sets the result.
            themeableTextBox_Key.Text = currentKey ?? string.Empty;
            return ShowDialog();
        }

        /// <summary>
        /// 32 random bytes, Base64.
        /// </summary>
        public string CreateNewKey()
        {
            // 32 bytes from the cryptographic generator give a 44-character Base64 string that
            // ends in one "=" of padding.
            byte[] key = new byte[32];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            return Convert.ToBase64String(key);
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            LanguageItems languageItems = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            Text = languageItems.CollectorUiPopupContractKeySelectorText;
            themeableLabel1.Text = languageItems.CollectorUiPopupContractKeySelectorLabelText;
            themeableButton_NewKey.Text = languageItems.CollectorUiPopupContractKeySelectorButtonNewKey;
            // The error text is set once here, and the OK handler only makes it visible.
            themeableLabel_Error.Text = languageItems.CollectorUiPopupContractKeySelectorLabelErrorKeyInvalid;
        }

        #region Events handlers

        private void ThemeableButton_Ok_Click(object sender, EventArgs e)
        {
            // The trimmed text is what gets hashed and returned, so " abc " is checked and stored
            // as "abc". A mismatch shows the error and keeps the dialog open.
            string key = themeableTextBox_Key.Text.Trim();
            if (_hashMethod(key) != _currentKeyHash)
            {
                themeableLabel_Error.Visible = true;
                return;
            }

            NewKey = key;
            DialogResult = DialogResult.OK;
        }

        private void ThemeableButton_NewKey_Click(object sender, EventArgs e)
        {
            NewKey = CreateNewKey();
            // Ignore tells the caller the key was replaced rather than matched to the existing
            // hash.
            DialogResult = DialogResult.Ignore;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The error label starts hidden. Enter clicks OK, and Escape or Cancel closes with Cancel
        /// and leaves NewKey as it was.
        /// </summary>
        private void InitializeComponent()
        {
            themeableLabel1 = new ThemeableLabel();
            themeableTextBox_Key = new ThemeableTextBox();
            themeableLabel_Error = new ThemeableLabel();
            themeableButton_NewKey = new ThemeableButton();
            themeableButton_Ok = new ThemeableButton();
            themeableButton_Cancel = new ThemeableButton();
            SuspendLayout();
            // 
            // themeableLabel1
            // 
            themeableLabel1.FontStyle = FontStyleEnum.Normal;
            themeableLabel1.Location = new System.Drawing.Point(20, 20);
            themeableLabel1.Name = "themeableLabel1";
            themeableLabel1.Size = new System.Drawing.Size(440, 60);
            // 
            // themeableTextBox_Key
            // 
            themeableTextBox_Key.Location = new System.Drawing.Point(20, 88);
            themeableTextBox_Key.Name = "themeableTextBox_Key";
            themeableTextBox_Key.Size = new System.Drawing.Size(440, 24);
            themeableTextBox_Key.TabIndex = 0;
            // 
            // themeableLabel_Error
            // 
            themeableLabel_Error.FontStyle = FontStyleEnum.Normal;
            themeableLabel_Error.ForeColor = System.Drawing.Color.Red;
            themeableLabel_Error.Location = new System.Drawing.Point(20, 120);
            themeableLabel_Error.Name = "themeableLabel_Error";
            themeableLabel_Error.Size = new System.Drawing.Size(440, 24);
            themeableLabel_Error.Visible = false;
            // 
            // themeableButton_NewKey
            // 
            themeableButton_NewKey.Location = new System.Drawing.Point(20, 152);
            themeableButton_NewKey.Name = "themeableButton_NewKey";
            themeableButton_NewKey.Size = new System.Drawing.Size(150, 30);
            themeableButton_NewKey.TabIndex = 1;
            themeableButton_NewKey.Click += ThemeableButton_NewKey_Click;
            // 
            // themeableButton_Ok
            // 
            themeableButton_Ok.Location = new System.Drawing.Point(260, 152);
            themeableButton_Ok.Name = "themeableButton_Ok";
            themeableButton_Ok.Size = new System.Drawing.Size(95, 30);
            themeableButton_Ok.TabIndex = 2;
            themeableButton_Ok.Text = "OK";
            themeableButton_Ok.Click += ThemeableButton_Ok_Click;
            // 
            // themeableButton_Cancel
            // 
            themeableButton_Cancel.DialogResult = DialogResult.Cancel;
            themeableButton_Cancel.Location = new System.Drawing.Point(365, 152);
            themeableButton_Cancel.Name = "themeableButton_Cancel";
            themeableButton_Cancel.Size = new System.Drawing.Size(95, 30);
            themeableButton_Cancel.TabIndex = 3;
            themeableButton_Cancel.Text = "Cancel";
            // 
            // ContractKeySelector
            // 
            AcceptButton = themeableButton_Ok;
            CancelButton = themeableButton_Cancel;
            ClientSize = new System.Drawing.Size(480, 200);
            Controls.Add(themeableLabel1);
            Controls.Add(themeableTextBox_Key);
            Controls.Add(themeableLabel_Error);
            Controls.Add(themeableButton_NewKey);
            Controls.Add(themeableButton_Ok);
            Controls.Add(themeableButton_Cancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContractKeySelector";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }

        #endregion
    }
}
