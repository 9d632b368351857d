/*
 * Shows a list row made of a folder icon docked on the left and a label filling the rest. Mouse
 * enter on the control or on either child sets a highlight background, and mouse leave sets it
 * transparent. Clicks on either child are re-raised as the control's Click, so a consumer
 * subscribes in one place.
 */
using galvotor.Library.UI.Style.Properties;
using galvotor.Library.UI.Style.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Utils;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// Auto-sized list entry with a folder icon and text; the whole control highlights while the
    /// mouse is over any part.
    /// </summary>
    public class ListButton : ThemeableUserControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private Label textLabel;
        private ThemeableIconPictureBox pictureBox;

        public ListButton()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        public override string Text
        {
            // Text is held in the label, not in the control itself.
            get => textLabel.Text;
            set => textLabel.Text = value;
        }

        protected override void SetTheme(ITheme theme)
        {
            base.SetTheme(theme);
            // Only the label's font follows the theme; the background is set by the hover
            // handlers.
            textLabel.Font = Theme.Heading2;
        }

        private void SetHighlightHovering()
        {
            // This highlight comes from Colors, not from the current theme.
            BackColor = Colors.ButtonHighlight;
        }

        private void SetTransparentHovering()
        {
            BackColor = Color.Transparent;
        }

        private void ControlOnClick(object sender, EventArgs e)
        {
            // Clicks on either child are re-raised as this control's Click.
            OnClick(e);
        }

        /// <summary>
        /// Attached to the label, the picture box and the control itself.
        /// </summary>
        private void ControlOnMouseEnter(object sender, EventArgs e)
        {
            SetHighlightHovering();
        }

        private void ControlOnMouseLeave(object sender, EventArgs e)
        {
            // This also fires when the pointer moves from the control's own area onto a child, and
            // the child's MouseEnter then sets the highlight again.
            SetTransparentHovering();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box is added after the label, so it is docked first and takes the left 26 px
        /// before the label fills the remaining space. The label's minimum height keeps the row at
        /// least 32 px tall.
        /// </summary>
        private void InitializeComponent()
        {
            textLabel = new Label();
            pictureBox = new ThemeableIconPictureBox();
            ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();

            textLabel.AutoSize = true;
            textLabel.BackColor = Color.Transparent;
            textLabel.Dock = DockStyle.Fill;
            textLabel.Location = new Point(26, 0);
            textLabel.Margin = new Padding(0);
            textLabel.MinimumSize = new Size(0, 32);
            textLabel.Name = "textLabel";
            textLabel.Padding = new Padding(4, 0, 0, 0);
            textLabel.Size = new Size(56, 32);
            textLabel.TabIndex = 4;
            textLabel.Text = "textLabel";
            textLabel.TextAlign = ContentAlignment.MiddleCenter;
            textLabel.UseMnemonic = false;
            textLabel.Click += ControlOnClick;
            textLabel.MouseEnter += ControlOnMouseEnter;
            textLabel.MouseLeave += ControlOnMouseLeave;

            pictureBox.BackColor = Color.Transparent;
            pictureBox.Dock = DockStyle.Left;
            pictureBox.Image = Resources.folder_26px;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Margin = new Padding(4, 5, 4, 5);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(26, 32);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 2;
            pictureBox.TabStop = false;
            pictureBox.Click += ControlOnClick;
            pictureBox.MouseEnter += ControlOnMouseEnter;
            pictureBox.MouseLeave += ControlOnMouseLeave;

            AutoScaleMode = AutoScaleMode.Inherit;
            AutoSize = true;
            BackgroundImageLayout = ImageLayout.Center;
            Controls.Add(textLabel);
            Controls.Add(pictureBox);
            DoubleBuffered = true;
            Font = new Font("Segoe UI", 12F);
            ForeColor = Color.Black;
            Margin = new Padding(2);
            Name = "ListButton";
            Size = new Size(194, 32);
            MouseEnter += ControlOnMouseEnter;
            MouseLeave += ControlOnMouseLeave;
            ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
