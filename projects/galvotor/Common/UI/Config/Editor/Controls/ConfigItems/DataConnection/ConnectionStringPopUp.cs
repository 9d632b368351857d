/*
 * Lets the user view or type a raw connection string in a single text box. The OK and Cancel
 * buttons close the form with the matching dialog result. The ConnectionString property reads and
 * writes the text box directly, so there is no separate stored value and an edit is visible to
 * callers as soon as it is typed.
 */
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableForms;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Common.UI.Config.Editor.Controls.ConfigItems.DataConnection
{
    /// <summary>
    /// Connection-string-popup form
    /// </summary>
    public class ConnectionStringPopUp : ThemeableFormBase
    {
        private IContainer components;
        private Library.UI.Style.ThemeableControls.ThemeableButton btnOk;
        private Library.UI.Style.ThemeableControls.ThemeableButton btnCancel;
        private Library.UI.Style.ThemeableControls.ThemeableTextBox txtConnectionString;
        private Library.UI.Style.ThemeableControls.ThemeableLabel lblConnectionString;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionStringPopUp()
        {
            this.InitializeComponent();
            // Called after InitializeComponent so the label and buttons exist before their texts
            // are set.
            this.UpdateLanguage();
        }

        /// <summary>
        /// Connection string
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Perform and return result:
                return this.txtConnectionString.Text;
            } 
            set
            {
                this.txtConnectionString.Text = value;
            }
        }

        /// <summary>
        /// Update language:
        /// </summary>
        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            // Each text is looked up by a selector on LanguageItems for the current language. The
            // title and button texts reuse the ConnectionDialog entries, so both dialogs show the
            // same wording.
            this.Text = LanguageManager.GetTranslatedItem<LanguageItems>(item => item.ConnectionDialogTitle, this.SelectedLanguage);
            this.lblConnectionString.Text = LanguageManager.GetTranslatedItem<LanguageItems>(item => item.ConnectionStringPopUpConnectionStringLabelText, this.SelectedLanguage);
            this.btnOk.Text = LanguageManager.GetTranslatedItem<LanguageItems>(item => item.ConnectionDialogButtonOkText, this.SelectedLanguage);
            this.btnCancel.Text = LanguageManager.GetTranslatedItem<LanguageItems>(item => item.ConnectionDialogButtonCancelText, this.SelectedLanguage);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.btnOk = new Library.UI.Style.ThemeableControls.ThemeableButton();
            this.btnCancel = new Library.UI.Style.ThemeableControls.ThemeableButton();
            this.txtConnectionString = new Library.UI.Style.ThemeableControls.ThemeableTextBox();
            this.lblConnectionString = new Library.UI.Style.ThemeableControls.ThemeableLabel();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new Font("Segoe UI", 10F);
            this.btnOk.ForeColor = Color.Black;
            this.btnOk.Location = new Point(455, 81);
            this.btnOk.Margin = new Padding(3, 4, 3, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(140, 42);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "btnOk";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new Font("Segoe UI", 10F);
            this.btnCancel.ForeColor = Color.Black;
            this.btnCancel.Location = new Point(602, 81);
            this.btnCancel.Margin = new Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(140, 42);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseCompatibleTextRendering = true;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtConnectionString
            // 
            this.txtConnectionString.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.txtConnectionString.AutoDisplayScrollBars = false;
            this.txtConnectionString.Font = new Font("Segoe UI", 10F);
            this.txtConnectionString.ForeColor = Color.Black;
            this.txtConnectionString.Location = new Point(14, 41);
            this.txtConnectionString.Margin = new Padding(3, 4, 3, 4);
            this.txtConnectionString.Name = "txtConnectionString";
            this.txtConnectionString.Size = new Size(728, 25);
            this.txtConnectionString.TabIndex = 6;
            // 
            // lblConnectionString
            // 
            this.lblConnectionString.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lblConnectionString.AutoSize = true;
            this.lblConnectionString.BackColor = Color.Transparent;
            this.lblConnectionString.Font = new Font("Segoe UI", 10F);
            this.lblConnectionString.FontStyle = Library.UI.Style.FontStyleEnum.Regular;
            this.lblConnectionString.ForeColor = Color.Black;
            this.lblConnectionString.Location = new Point(14, 12);
            this.lblConnectionString.Name = "lblConnectionString";
            this.lblConnectionString.Size = new Size(129, 19);
            this.lblConnectionString.TabIndex = 7;
            this.lblConnectionString.Text = "lblConnectionString";
            // 
            // ConnectionStringPopUp
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(761, 139);
            this.Controls.Add(this.lblConnectionString);
            this.Controls.Add(this.txtConnectionString);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ConnectionStringPopUp";
            this.Text = "ConnectionStringPopUp";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
