/*
 * Builds a header bar with optional back and logout buttons on the left, a centered title and a
 * themed logo on the right. Both buttons share one click handler, which tells them apart by sender
 * and raises the matching public event. A theme change recolors the title and background and swaps
 * the logo. Outside production, setting Text also adds an environment suffix to the title.
 */
using galvotor.Library.UI.Style.Properties;
using galvotor.Library.UI.Style.Theme;
using System;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.WebEnvironment;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    public class Header : ThemeableUserControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private Label titleLabel;
        private PictureBox logoPictureBox;
        private HeaderButton backButton;
        private HeaderButton logoutButton;
        private Panel logoPanel;

        public Header()
        {
            InitializeComponent();
        }

        public event EventHandler BackButtonClick;

        public event EventHandler LogoutButtonClick;

        private void SetControlsImages()
        {
            titleLabel.ForeColor = Theme.ColorHeading1;
            logoPictureBox.Image = Theme.HeaderLogo;
            BackColor = Theme.HeaderBackColor;
        }

        /// <summary>
        /// The base call runs first, then SetControlsImages reads the title color, logo and back
        /// color from Theme.
        /// </summary>
        protected override void SetTheme(ITheme theme)
        {
            base.SetTheme(theme);
            SetControlsImages();
        }

        /// <inheritdoc />
        public override string Text
        {
            get => base.Text;
            set
            {
                // The label shows the title with its suffix, while base.Text keeps the plain
                // value, so the getter returns what the caller set. For an environment named Test,
                // "Orders" is shown as "Orders (TEST-System)".
                var notProduction = string.Empty;

                if (GalvotorPortalSettings.ConnectionEnvironment !=
                    OffSiteEnvironment.EnvironmentEnum.Production)
                {
                    notProduction =
                        $" ({GalvotorPortalSettings.ConnectionEnvironment.ToString().ToUpper()}-System)";
                }

                titleLabel.Text = value + notProduction;
                base.Text = value;
            }
        }

        public bool BackButtonVisible
        {
            get => backButton.Visible;
            set => backButton.Visible = value;
        }

        public bool LogOutButtonVisible
        {
            get => logoutButton.Visible;
            set => logoutButton.Visible = value;
        }

        /// <summary>
        ///     Invokes the event subscriber on click, based on the sender.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonsOnClick(object sender, EventArgs e)
        {
            // A reference comparison is enough because HeaderButton raises Click with itself as
            // sender; any other sender is ignored.
            if (sender == backButton)
            {
                OnBackButtonClick();
            }
            else if (sender == logoutButton)
            {
                OnLogoutButtonClick();
            }
        }

        protected void OnLogoutButtonClick()
        {
            OnEvent(LogoutButtonClick);
        }

        protected void OnBackButtonClick()
        {
            OnEvent(BackButtonClick);
        }

        private void OnEvent(EventHandler eventHandler)
        {
            // When nothing is subscribed, the call is skipped; listeners receive the header, not
            // the button, as sender.
            eventHandler?.Invoke(this, EventArgs.Empty);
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
        /// Docking is laid out from the last-added control back. So backButton takes the left edge,
        /// logoutButton sits at x=32, logoPanel takes the right, and the Fill title gets the rest.
        /// Both buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            titleLabel = new Label();
            logoPictureBox = new PictureBox();
            logoutButton = new HeaderButton();
            backButton = new HeaderButton();
            logoPanel = new Panel();
            ((System.ComponentModel.ISupportInitialize)logoPictureBox).BeginInit();
            logoPanel.SuspendLayout();
            SuspendLayout();

            titleLabel.BackColor = Color.Transparent;
            titleLabel.Dock = DockStyle.Fill;
            titleLabel.Font = new Font("Segoe UI", 14F);
            titleLabel.ImageAlign = ContentAlignment.MiddleRight;
            titleLabel.Location = new Point(64, 0);
            titleLabel.Margin = new Padding(4, 0, 4, 0);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new Size(554, 136);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Title";
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            titleLabel.UseMnemonic = false;

            logoPictureBox.Dock = DockStyle.Fill;
            logoPictureBox.Location = new Point(15, 15);
            logoPictureBox.Margin = new Padding(0);
            logoPictureBox.Name = "logoPictureBox";
            logoPictureBox.Padding = new Padding(20);
            logoPictureBox.Size = new Size(222, 106);
            logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            logoPictureBox.TabIndex = 1;
            logoPictureBox.TabStop = false;

            logoutButton.BackColor = Color.Transparent;
            logoutButton.Dock = DockStyle.Left;
            logoutButton.Font = new Font("Segoe UI", 10F);
            logoutButton.ForeColor = Color.Black;
            logoutButton.Image = Resources.export_26px;
            logoutButton.Location = new Point(32, 0);
            logoutButton.Margin = new Padding(0);
            logoutButton.Name = "logoutButton";
            logoutButton.Size = new Size(32, 136);
            logoutButton.TabIndex = 3;
            logoutButton.ToolTip = "Logout";
            logoutButton.Visible = false;
            logoutButton.Click += ButtonsOnClick;

            backButton.BackColor = Color.Transparent;
            backButton.Dock = DockStyle.Left;
            backButton.Font = new Font("Segoe UI", 10F);
            backButton.ForeColor = Color.Black;
            backButton.Image = Resources.left_arrow_26px;
            backButton.Location = new Point(0, 0);
            backButton.Margin = new Padding(0);
            backButton.Name = "backButton";
            backButton.Size = new Size(32, 136);
            backButton.TabIndex = 2;
            backButton.ToolTip = "Back";
            backButton.Visible = false;
            backButton.Click += ButtonsOnClick;

            logoPanel.Controls.Add(logoPictureBox);
            logoPanel.Dock = DockStyle.Right;
            logoPanel.Location = new Point(618, 0);
            logoPanel.Name = "logoPanel";
            logoPanel.Padding = new Padding(15);
            logoPanel.Size = new Size(252, 136);
            logoPanel.TabIndex = 4;

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(titleLabel);
            Controls.Add(logoPanel);
            Controls.Add(logoutButton);
            Controls.Add(backButton);
            Font = new Font("Segoe UI", 12F);
            ForeColor = Color.Black;
            Margin = new Padding(4, 5, 4, 5);
            Name = "Header";
            Size = new Size(870, 136);
            ((System.ComponentModel.ISupportInitialize)logoPictureBox).EndInit();
            logoPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
