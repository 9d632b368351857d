/*
 * A fixed-size dialog that keeps the chosen folder in selectedPath and shows it in the edit box,
 * either whole or as its last folder name. The "..." button opens a FolderBrowserDialog that
 * starts at that path and writes the choice back through SelectedPath, which refreshes the box. OK
 * reads the box, works out the final path and sets DialogResult.OK, while Cancel closes with
 * DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Library.UI.Style.ThemeableForms
{
    /// <summary>
    /// Folder selection with an edit box: the user picks a folder with "..." or types a path,
    /// which need not exist yet. With ShowFullPathInEditBox false the box holds only the last
    /// folder name, and a typed name is taken below the folder picked before.
    /// </summary>
    public class ThemeableFolderBrowserWithInput : ThemeableFormBase
    {
        private ThemeableTextBox pathTextBox;
        private ThemeableButton browseButton;
        private ThemeableButton okButton;
        private ThemeableButton cancelButton;
        /// <summary>
        /// This is never null, because the setter turns null into an empty string, so the TrimEnd
        /// calls below always have a string.
        /// </summary>
        private string selectedPath = string.Empty;

        public ThemeableFolderBrowserWithInput()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is copied into the FolderBrowserDialog each time the "..." button opens it.
        /// </summary>
        public bool ShowNewFolderButton { get; set; } = true;

        /// <summary>
        /// This is read only when the path is shown and when OK is pressed, so a change after
        /// loading takes effect at the next ShowPath.
        /// </summary>
        public bool ShowFullPathInEditBox { get; set; }

        public string SelectedPath
        {
            get
            {
                return selectedPath;
            }
            set
            {
                selectedPath = value ?? string.Empty;
                ShowPath();
            }
        }

        /// <summary>
        /// The path is shown again on load, so a ShowFullPathInEditBox set after SelectedPath still
        /// decides what the box shows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPath();
        }

        private void ShowPath()
        {
            // Example: "/home/a/data/" is trimmed to "/home/a/data" and shows as "data"; without
            // the trim, GetFileName would give an empty string.
            pathTextBox.Text = ShowFullPathInEditBox ? selectedPath : Path.GetFileName(selectedPath.TrimEnd(Path.DirectorySeparatorChar));
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = ShowNewFolderButton;
                dialog.SelectedPath = selectedPath;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SelectedPath = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Example: after picking /home/a/data and typing "export" with only the name shown, the
        /// selected path becomes /home/a/export.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            string text = pathTextBox.Text.Trim();
            // A rooted path replaces the selection as typed, even when the box shows only a name.
            if (ShowFullPathInEditBox || Path.IsPathRooted(text))
            {
                selectedPath = text;
            }
            else
            {
                // This takes the parent of the previously selected folder. When GetDirectoryName
                // returns null, the typed text is used as it stands.
                string parent = Path.GetDirectoryName(selectedPath.TrimEnd(Path.DirectorySeparatorChar)) ?? string.Empty;
                selectedPath = Path.Combine(parent, text);
            }

            // Only the field is set, not SelectedPath, so the box keeps what the user typed.
            // Setting DialogResult closes a dialog that was shown modally.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// AcceptButton and CancelButton make Enter run OkButton_Click and Escape close the dialog
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            pathTextBox = new ThemeableTextBox();
            browseButton = new ThemeableButton();
            okButton = new ThemeableButton();
            cancelButton = new ThemeableButton();
            SuspendLayout();

            pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pathTextBox.Location = new Point(12, 16);
            pathTextBox.Name = "pathTextBox";
            pathTextBox.Size = new Size(400, 25);
            pathTextBox.TabIndex = 0;

            browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            browseButton.Location = new Point(418, 14);
            browseButton.Name = "browseButton";
            browseButton.Size = new Size(32, 28);
            browseButton.TabIndex = 1;
            browseButton.Text = "...";
            browseButton.Click += BrowseButton_Click;

            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(244, 60);
            okButton.Name = "okButton";
            okButton.Size = new Size(100, 30);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.Click += OkButton_Click;

            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(350, 60);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(100, 30);
            cancelButton.TabIndex = 3;
            cancelButton.Text = "Cancel";

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(462, 102);
            Controls.Add(pathTextBox);
            Controls.Add(browseButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ThemeableFolderBrowserWithInput";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select folder";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
