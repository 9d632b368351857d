/*
 * Hosts a profile item view in a themed modal dialog with OK and Cancel buttons, and routes every
 * edit through a profile list controller. Create asks the controller for a new model and hands it
 * to Edit. Edit and ShowFor both give the view and model to the controller's OpenItemEditor, then
 * show the dialog centred on its parent. OK asks the controller to apply the item changes, while
 * Cancel just closes. The controller is shared state set by SetController and used by Create,
 * Edit, ShowFor and the OK handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Common.UI;
using galvotor.Common.UI.Profile.Controller;
using galvotor.Common.UI.Profile.Controller.Interfaces;
using galvotor.Common.UI.Profile.Model;
using galvotor.Library.UI.Style.DevExpressControls.ThemeableControls;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Common.UI.Profile.Forms
{
    /// <summary>
    /// Modal dialog that edits a single profile through the list controller; SetController must be
    /// called before Create, Edit or ShowFor.
    /// </summary>
    public class ProfileForm
        : ThemeableFormBase,
            ICustomEditForm
    {
        /// <summary>
        /// Stays null until SetController runs, so opening an editor or pressing OK before then
        /// dereferences null.
        /// </summary>
        private ProfileListController _container;
        private LanguageItems _languageItems;
        private IContainer _components;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableButton buttonCancel;
        private galvotor.Library.UI.Style.ThemeableControls.ThemeableButton buttonOk;
        private galvotor.Common.UI.Profile.View.ProfileItemView _profileItemView;

        public ProfileForm()
        {
            InitializeComponent();
            this.SelectedLanguage = LanguageSetter.GlobalLanguageCode;
        }

        /// <summary>
        /// Returns the new item only when the dialog closes with OK; the caller must add it to a
        /// list itself.
        /// </summary>
        public object Create()
        {
            var profileItemModel = _container.CreateItemModel();

            if (Edit(profileItemModel))
            {
                return profileItemModel;
            }

            // On Cancel or a closed window the freshly created model is dropped, and the caller
            // gets null.
            return null;
        }

        /// <summary>
        /// Anything that is not a ProfileItemModel returns false without showing the dialog.
        /// </summary>
        public bool Edit(object item)
        {
            // The as cast yields null both for a null item and for any other type, so one check
            // covers both.
            var profileItemModel= item as ProfileItemModel;

            if (profileItemModel == null)
            {
                return false;
            }

            // Init the item controller
            _container.OpenItemEditor(_profileItemView, profileItemModel);
            
            // Open the edit dialog
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // ShowDialog blocks until a button sets DialogResult. Closing with the window's close
            // box also returns Cancel, which counts as not OK.
            var result = this.ShowDialog();
            return result == DialogResult.OK;
        }

        /// <summary>
        /// Shows the dialog only for a non-null model, so a missing profile returns false without
        /// opening anything.
        /// </summary>
        public bool ShowFor(ProfileItemModel model)
        {
            if(model == null)
            {
                return false;
            }

            // Init the item controller
            _container.OpenItemEditor(_profileItemView, model);

            // Open the edit dialog
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            var result = this.ShowDialog();
            return result == DialogResult.OK;
        }

        protected override void SetLanguage(string languageCode)
        {
            base.SetLanguage(languageCode);
 
            // Labels are read for SelectedLanguage, which the constructor sets from the global
            // language code.
            _languageItems = LanguageManager.Language<LanguageItems>(this.SelectedLanguage);
            this.Text = _languageItems.ProfileDetailsFormText;
            buttonCancel.Text = _languageItems.ProfileDetailsFormButtonCancelText;
            buttonOk.Text = _languageItems.ProfileDetailsFormButtonOkText;
        }

        public void SetController(ProfileListController controller)
        {
            _container = controller;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog then returns Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The dialog stays open when the item controller refuses the changes, so the user can
        /// correct them.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if(_container.ApplyItemChanges())
            {
                // This ends ShowDialog, so Edit or ShowFor returns true.
                this.DialogResult = DialogResult.OK;
            }

        }

        internal IProfileItemView GetItemView()
        {
            return _profileItemView;
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls added to Controls are disposed by the base form, so only the
            // components container is handled here.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The client area is 600 by 438. The view sits at 13,13 at 575 by 378 and is anchored on
        /// all sides, so it grows with the form. Both buttons are anchored bottom-right at y 398,
        /// with OK at x 342 ending at 462, six pixels left of Cancel at 468. Their placeholder
        /// texts are replaced by SetLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new galvotor.Library.UI.Style.ThemeableControls.ThemeableButton();
            this.buttonOk = new galvotor.Library.UI.Style.ThemeableControls.ThemeableButton();
            this._profileItemView = new galvotor.Common.UI.Profile.View.ProfileItemView();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.Location = new System.Drawing.Point(468, 398);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(120, 32);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseCompatibleTextRendering = true;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.FontStyle = galvotor.Library.UI.Style.FontStyleEnum.Regular;
            this.buttonOk.ForeColor = System.Drawing.Color.Black;
            this.buttonOk.Location = new System.Drawing.Point(342, 398);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(120, 32);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "buttonOk";
            this.buttonOk.UseCompatibleTextRendering = true;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // _profileItemView
            // 
            this._profileItemView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._profileItemView.CanTest = false;
            this._profileItemView.DisplayName = string.Empty;
            this._profileItemView.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._profileItemView.ForeColor = System.Drawing.Color.Black;
            this._profileItemView.Location = new System.Drawing.Point(13, 13);
            this._profileItemView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._profileItemView.Name = "_profileItemView";
            this._profileItemView.ProfileObjectEditor = null;
            this._profileItemView.ProfileObjectTypes = null;
            this._profileItemView.SelectedProfileObjectType = null;
            this._profileItemView.Size = new System.Drawing.Size(575, 378);
            this._profileItemView.TabIndex = 4;
            // 
            // ProfileForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 438);
            this.Controls.Add(this._profileItemView);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Name = "ProfileForm";
            this.ShowIcon = false;
            this.Text = "ProfileForm";
            this.ResumeLayout(false);
        }
    }
}
