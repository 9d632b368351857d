using System;
using System.ComponentModel;
using System.Windows.Forms;

using galvotor.Library.Language;
using galvotor.Common.ServiceLayer.Interfaces;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems
{
    /// <summary>
    /// This class is used if the content's representation in form of string is a complex thing
    /// and e.g. can not be shown in a TextBox or
    /// other controls.
    /// In such a case, no editing directly in this control is made,
    /// but by a corresponding form.
    /// If the content will be changed somehow, this control uses
    /// this <b>DisplayText</b> to show the representation.
    /// </summary>
    /// <typeparam name="T">The type of the content</typeparam>
    public partial class TextAndButtonControlBase<T> : ConfigItemControlBase<T>
    {
        #region Constructors and Destructor




        /// <summary>
        /// The button, not the label, is the control passed to InitControl.
        /// </summary>
        public TextAndButtonControlBase(ISettingsLockService settingsLockService)
        {
            this.InitializeComponent();
            this.InitControl(this._btn, settingsLockService);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Text shown in the label; the editor behind the button sets it to describe the current
        /// content.
        /// </summary>
        public String DisplayText
        {
            get { return this._lbl.Text; }
            set { this._lbl.Text = value; }
        }

        #endregion


        #region Overrides

        /// <summary>
        /// Can be called from a worker thread; it then runs again on the UI thread through Invoke,
        /// which blocks until it finishes.
        /// </summary>
        protected override void UpdateControl()
        {
            if (this.InvokeRequired)
            {
                Invoke((MethodInvoker)this.SetDelegate);
                return;
            }
            base.UpdateControl();
        }

        /// <summary>
        /// Parameterless wrapper so UpdateControl can be passed as a MethodInvoker.
        /// </summary>
        private void SetDelegate()
        {
            this.UpdateControl();
        }

        private void _btnShowEditor_Click(object sender, EventArgs e)
        {
            this.ButtonClick();
        }

        /// <summary>
        /// Does nothing here; subclasses override it to open their editor.
        /// </summary>
        protected virtual void ButtonClick()
        {
        }

        #endregion

        /// <summary>
        /// Replaces the designer's "View..." caption with the translated button text.
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            this._btn.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ConfigItemsTextAndButtonControlBaseButtonShowEditorText, this.SelectedLanguage);
        }
    }
}
