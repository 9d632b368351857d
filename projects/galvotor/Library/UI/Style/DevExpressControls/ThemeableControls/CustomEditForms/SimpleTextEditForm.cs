/*
 * Shows a modal dialog that edits one text value of a grid row. Edit fills the box from the row
 * and writes the text back only on OK; Create starts empty and builds a new row on OK. Derived
 * forms change the row type by overriding the four protected item methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableControls;
using galvotor.Library.UI.Style.ThemeableForms;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms
{
    /// <summary>
    /// Edit form of a grid of SimpleTextClass rows: one captioned text box, OK and Cancel.
    /// Edit changes the row only on OK; Create returns a new row on OK and null otherwise.
    /// </summary>
    public class SimpleTextEditForm : ThemeableFormBase, ICustomEditForm
    {
        /// <summary>
        /// Protected so that derived forms can set the caption and read the typed text.
        /// </summary>
        protected ThemeableLabel captionLabel;
        protected ThemeableTextBox textBox;
        protected ThemeableButton okButton;
        protected ThemeableButton cancelButton;

        public SimpleTextEditForm(string caption) : this()
        {
            // Runs after the parameterless constructor, so the controls already exist when the
            // caption is written.
            Text = caption;
            captionLabel.Text = caption;
        }

        protected SimpleTextEditForm()
        {
            // The controls must exist before UpdateLanguage writes the button texts.
            InitializeComponent();
            UpdateLanguage();
        }

        public bool Edit(object item)
        {
            if (!CanEdit(item))
            {
                return false;
            }

            textBox.Text = GetItemText(item);
            // Only OK or Enter gives DialogResult.OK; Cancel, Escape or closing the window leaves
            // the row unchanged.
            if (ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            SetItemText(item, textBox.Text);
            return true;
        }

        public object Create()
        {
            textBox.Text = string.Empty;
            // An empty entry confirmed with OK still yields a new row with empty text.
            return ShowDialog() == DialogResult.OK ? CreateItem(textBox.Text) : null;
        }

        protected virtual bool CanEdit(object item)
        {
            return item is SimpleTextClass;
        }

        protected virtual string GetItemText(object item)
        {
            return ((SimpleTextClass)item).Text;
        }

        protected virtual void SetItemText(object item, string text)
        {
            ((SimpleTextClass)item).Text = text;
        }

        protected virtual object CreateItem(string text)
        {
            return new SimpleTextClass(text);
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            var language = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            okButton.Text = language.FileLocationEditFormButtonOk;
            cancelButton.Text = language.FileLocationEditFormButtonCancel;
        }

        private void InitializeComponent()
        {
            captionLabel = new ThemeableLabel();
            textBox = new ThemeableTextBox();
            okButton = new ThemeableButton();
            cancelButton = new ThemeableButton();
            SuspendLayout();

            captionLabel.AutoSize = true;
            captionLabel.Location = new Point(12, 12);
            captionLabel.Name = "captionLabel";
            captionLabel.TabIndex = 0;

            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Location = new Point(12, 40);
            textBox.Name = "textBox";
            textBox.Size = new Size(400, 25);
            textBox.TabIndex = 1;

            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(244, 84);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 30);
            okButton.TabIndex = 3;

            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(350, 84);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(100, 30);
            cancelButton.TabIndex = 4;

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(462, 126);
            Controls.Add(captionLabel);
            Controls.Add(textBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SimpleTextEditForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
