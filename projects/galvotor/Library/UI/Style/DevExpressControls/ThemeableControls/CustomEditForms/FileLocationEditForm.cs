/*
 * Edits a grid row holding a file path, using the text edit form's dialog plus a browse button
 * that fills the text box from a file picker. This class only chooses which rows are accepted, how
 * the path is read and written, and the captions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls.CustomEditForms
{
    /// <summary>
    /// Edit form of a grid of FileLocationClass rows: the path is typed or picked with "...".
    /// </summary>
    public class FileLocationEditForm : SimpleTextEditForm
    {
        private ThemeableButton browseButton;

        public FileLocationEditForm()
        {
            // The text box spans x 12 to 412, so the button starts just to its right at 418.
            // TabIndex 2 puts it between the text box and OK.
            browseButton = new ThemeableButton
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Location = new Point(418, 38),
                Name = "browseButton",
                Size = new Size(32, 28),
                TabIndex = 2,
                Text = "..."
            };
            browseButton.Click += BrowseButton_Click;
            Controls.Add(browseButton);
        }

        protected override bool CanEdit(object item)
        {
            // For any other row, Edit returns false without showing the dialog.
            return item is FileLocationClass;
        }

        protected override string GetItemText(object item)
        {
            return ((FileLocationClass)item).FileLocation;
        }

        protected override void SetItemText(object item, string text)
        {
            ((FileLocationClass)item).FileLocation = text;
        }

        protected override object CreateItem(string text)
        {
            return new FileLocationClass(text);
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();
            var language = LanguageManager.Language<LanguageItems>(SelectedLanguage);
            Text = language.FileLocationEditFormTitle;
            captionLabel.Text = language.FileLocationEditFormLabelFileLocation;
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.FileName = textBox.Text;
                // CheckFileExists is off so that a path to a file that does not yet exist can be
                // chosen; cancelling leaves the typed text unchanged.
                dialog.CheckFileExists = false;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBox.Text = dialog.FileName;
                }
            }
        }
    }
}
