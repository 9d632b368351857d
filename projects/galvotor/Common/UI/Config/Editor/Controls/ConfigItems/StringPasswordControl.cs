/*
 * Edits an encrypted string setting in a masked text box. UpdateControl shows the decrypted text
 * of ConfigItem.Value, and each user edit replaces the value with a new ContractEncryptedString
 * built from the box's text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using galvotor.Library.Encryption;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    public partial class StringPasswordControl : ConfigItemControlBase<ContractEncryptedString>
    {
        private bool _isWriting;

        #region Constructors and Destructor

        public StringPasswordControl(ISettingsLockService settingsLockService)
        {
            this.InitializeComponent();
            this.InitControl(this._txtContent, settingsLockService);
        }

        #endregion


        protected override void UpdateControl()
        {
            try
            {
                this._isWriting = true;
                base.UpdateControl();
                // With a null value the null-conditional call yields null for Text instead of
                // throwing.
                this._txtContent.Text = ConfigItem.Value?.GetDecryptedString();
            }
            finally
            {
                this._isWriting = false;
            }

        }

        private void OnContentTextChanged(object sender, EventArgs e)
        {
            if (!this._isWriting)
            {
                // Every keystroke builds a fresh object; the previous value object is not
                // modified.
                ConfigItem.Value = new ContractEncryptedString(this._txtContent.Text);
            }
        }
    }
}
