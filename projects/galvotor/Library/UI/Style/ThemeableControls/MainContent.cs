/*
 * Hosts one swappable child control and shows a placeholder label until Content is set. Setting
 * Content removes whatever child was there.
 */
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    public class MainContent : ThemeableUserControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private Label placeholderLabel;

        public MainContent()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     Gets or Sets the content control.
        /// </summary>
        public Control Content
        {
            get => Controls.Count > 0 ? Controls[0] : null;

            set
            {
                SuspendLayout();
                Controls.Clear();
                Controls.Add(value);

                // Anchor defaults to Top|Left, so only controls set to Anchor None with no Dock
                // get centered. For a 306x150 host and 200x100 content, diff is 106x50, giving
                // location (53,25).
                if (value.Anchor == AnchorStyles.None && value.Dock == DockStyle.None)
                {
                    var diff = Size.Subtract(Size, value.Size);
                    value.Location = new Point(diff.Width / 2, diff.Height / 2);
                }

                // Resuming with true runs the layout that was held back during the swap.
                ResumeLayout(true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            placeholderLabel = new Label();
            SuspendLayout();

            placeholderLabel.Dock = DockStyle.Fill;
            placeholderLabel.Location = new Point(0, 0);
            placeholderLabel.Name = "placeholderLabel";
            placeholderLabel.Size = new Size(306, 150);
            placeholderLabel.TabIndex = 0;
            placeholderLabel.Text = "Content";
            placeholderLabel.TextAlign = ContentAlignment.MiddleCenter;
            placeholderLabel.UseMnemonic = false;

            Controls.Add(placeholderLabel);
            Font = new Font("Segoe UI", 12F);
            Margin = new Padding(0);
            Name = "MainContent";
            Size = new Size(306, 150);
            ResumeLayout(false);
        }
    }
}
