/*
 * Shows a string setting in a single text box and writes each text change straight back to
 * ConfigItem.Value. A flag skips that write while UpdateControl itself sets the text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    public partial class StringControl : ConfigItemControlBase<String>
    {
        /// <summary>
        /// Set only during UpdateControl, so that the TextChanged raised by assigning Text is not
        /// treated as a user edit.
        /// </summary>
        private bool _isWriting;

        #region Constructors and Destructor

        public StringControl(ISettingsLockService settingsLockService)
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
                this._txtContent.Text = ConfigItem.Value;
            }
            finally
            {
                this._isWriting = false;
            }
            
        }

        private void _txtContent_TextChanged(object sender, EventArgs e)
        {
            if (!this._isWriting)
            {
                ConfigItem.Value = this._txtContent.Text;
            }
        }
    }
}
