/*
 * Makes a small icon button. A picture box inside a one-cell table layout shows the image and
 * tooltip, and it takes the theme highlight color while hovered. Its clicks are re-raised as this
 * control's own Click, so handlers see the HeaderButton as sender.
 */
using galvotor.Library.UI.Style.Properties;
using galvotor.Library.UI.Style.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Utils;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    public class HeaderButton : ThemeableUserControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private ThemeableIconPictureBox pictureBox;
        private System.Windows.Forms.ToolTip toolTip;

        public HeaderButton()
        {
            InitializeComponent();
        }

        public HeaderButton(Image image) : this()
        {
            Image = image;
        }

        protected override void SetTheme(ITheme theme)
        {
            base.SetTheme(theme);
            // Refresh repaints the icon box so it is redrawn after the theme changes.
            pictureBox.Refresh();
        }

        public Image Image
        {
            get => pictureBox.Image;
            set => pictureBox.Image = value;
        }

        public string ToolTip
        {
            // The tooltip is bound to the picture box, the child that gets the hover, so it
            // appears over the icon.
            get => toolTip.GetToolTip(pictureBox);
            set => toolTip.SetToolTip(pictureBox, value);
        }

        private void ControlOnClick(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            // The color is read from Theme on each hover, so it follows the current theme; leaving
            // resets it to transparent.
            pictureBox.BackColor = Theme.HeaderButtonHighlight;
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            pictureBox.BackColor = Color.Transparent;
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
            components = new System.ComponentModel.Container();
            tableLayoutPanel = new TableLayoutPanel();
            pictureBox = new ThemeableIconPictureBox();
            toolTip = new System.Windows.Forms.ToolTip(components);
            tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
            SuspendLayout();

            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Controls.Add(pictureBox, 0, 0);
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Margin = new Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel.Size = new Size(32, 32);
            tableLayoutPanel.TabIndex = 0;

            pictureBox.Anchor = AnchorStyles.Top;
            pictureBox.BackColor = Color.Transparent;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Margin = new Padding(0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(32, 32);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 0;
            pictureBox.TabStop = false;
            pictureBox.Click += ControlOnClick;
            pictureBox.MouseEnter += OnMouseEnter;
            pictureBox.MouseLeave += OnMouseLeave;

            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = Color.Transparent;
            Controls.Add(tableLayoutPanel);
            Font = new Font("Segoe UI", 12F);
            ForeColor = Color.Black;
            Margin = new Padding(0);
            Name = "HeaderButton";
            Size = new Size(32, 32);
            tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
