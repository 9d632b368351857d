/*
 * Edits a proxy settings value held in ConfigItem.Value through a default proxy check box, a
 * default credentials check box, a bypass check box, and host, user name and password text boxes.
 * UpdateControl copies the value into the controls and then hides the fields that a checked
 * default box makes moot. Each change handler writes one field back into the same value object and
 * reassigns it. A shared flag keeps the handlers from writing back while UpdateControl is filling
 * the controls.
 */
using System;
using System.ComponentModel;

using galvotor.Library.Language;
using galvotor.Library.UI.Style;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.Proxy
{
    public partial class ProxyControl : ConfigItemControlBaseProxyProperties
    {
        #region Fields

        /// <summary>
        /// True only while UpdateControl copies the value into the controls. WinForms raises
        /// CheckedChanged and TextChanged for those programmatic assignments, and each handler
        /// returns early while this is set.
        /// </summary>
        private bool _isProcessing;

        #endregion


        #region Constructor

        public ProxyControl(ISettingsLockService settingsLockService)
        {
            InitializeComponent();
            InitControl(this, settingsLockService);
        }

        #endregion

        #region Overrides

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            this._cbSystemProxy.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsUseDefaultProxy, base.SelectedLanguage);
            this._cbProxyByPassLocal.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsByPassForLocal, base.SelectedLanguage);
            this._proxyHostLabel.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsHostAndPort, base.SelectedLanguage);
            this._proxyHostLabel.AccessibleDescription = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsHostAndPortDescription, base.SelectedLanguage);
            this._cbSystemCredentials.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsUseDefaultCredentials, base.SelectedLanguage);
            this._username.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsUserName, base.SelectedLanguage);
            this._password.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ProxySettingsPassWord, base.SelectedLanguage);
        }

        /// <summary>
        /// The finally block clears the flag even if the base update or reading ConfigItem.Value
        /// throws; otherwise every later user edit would be ignored by the handlers.
        /// </summary>
        protected override void UpdateControl()
        {
            try
            {
                this._isProcessing = true;
                base.UpdateControl();

                this._cbSystemProxy.Checked = ConfigItem.Value.UseDefaultProxy;
                this._cbProxyByPassLocal.Checked = ConfigItem.Value.ByPassForLocal;
                this._proxyHostAndPort.Text = ConfigItem.Value.HostAndPort;

                this._cbSystemCredentials.Checked = ConfigItem.Value.UseDefaultCredentials;
                this._userName.Text = ConfigItem.Value.UserName;
                this._passWord.Text = ConfigItem.Value.PassWord;

                // Visibilities are set here as well, because the handlers that normally call this
                // return early during the update.
                this.SetVisibilities();
            }
            finally
            {
                this._isProcessing = false;
            }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Hidden state follows the two default check boxes, and the two groups are independent.
        /// With the system proxy checked, the bypass box, host label and host box are hidden. With
        /// default credentials checked, both user name controls and both password controls are
        /// hidden.
        /// </summary>
        private void SetVisibilities()
        {
            this._cbProxyByPassLocal.Visible = !this._cbSystemProxy.Checked;

            this._proxyHostAndPort.Visible = !this._cbSystemProxy.Checked;
            this._proxyHostLabel.Visible = !this._cbSystemProxy.Checked;

            this._username.Visible = !this._cbSystemCredentials.Checked;
            this._userName.Visible = !this._cbSystemCredentials.Checked;
            this._password.Visible = !this._cbSystemCredentials.Checked;
            this._passWord.Visible = !this._cbSystemCredentials.Checked;
        }

        #endregion

        #region Events

        private void CbSystemProxy_CheckedChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.UseDefaultProxy = _cbSystemProxy.Checked;
            // The value object was changed in place, so assigning it to itself runs the Value
            // setter again with the updated object.
            ConfigItem.Value = ConfigItem.Value;

            this.SetVisibilities();
        }

        private void CbProxyByPassLocal_CheckedChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.ByPassForLocal = _cbProxyByPassLocal.Checked;
            ConfigItem.Value = ConfigItem.Value;
        }

        private void proxyHostAndPort_TextChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.HostAndPort = _proxyHostAndPort.Text;
            ConfigItem.Value = ConfigItem.Value;
        }

        private void userName_TextChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.UserName = _userName.Text;
            ConfigItem.Value = ConfigItem.Value;
        }

        private void passWord_TextChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.PassWord = _passWord.Text;
            ConfigItem.Value = ConfigItem.Value;
        }

        private void CbSystemCredentials_CheckedChanged(object sender, EventArgs e)
        {
            if (this._isProcessing) return;

            ConfigItem.Value.UseDefaultCredentials = _cbSystemCredentials.Checked;
            // Here the visibilities are updated before the value is reassigned, the reverse of the
            // order in the system proxy handler.
            this.SetVisibilities();

            ConfigItem.Value = ConfigItem.Value;
        }

        #endregion
    }
}
