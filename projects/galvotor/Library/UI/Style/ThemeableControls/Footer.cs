using galvotor.Library.UI.Style.Properties;
using galvotor.Library.UI.Style.Theme;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.Language;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// Footer with three link cells laid out as 30/5/30/5/30 percent columns plus a fixed 20-pixel
    /// column on the right.
    /// </summary>
    public class Footer : ThemeableUserControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private ThemeableLinkLabel leftLinkLabel;
        private ThemeableLinkLabel centerLinkLabel;
        private ThemeableLinkLabel rightLinkLabel;
        private TableLayoutPanel tableLayoutPanel;

        // The system's legal notice; the copyright line names only the owner (ownerName).
        private string ownerText = "Dieses System ist Eigentum des NorreTor und primär für NorreTor-Angestellte vorgesehen. Das Weiterleiten " +
                           "von Informationen an Dritte, kommerzielle Nutzung sowie der Download von Daten ist strikt untersagt. Die " +
                           "Zugriffsrechte werden zentral durch das Servicezentrum Medizintechnik (SMT) vergeben und können dort auch " +
                           "zurückgezogen werden. Personen, die unberechtigt auf dieses System zugreifen oder dies versuchen, werden " +
                           "zur Anzeige gebracht.\r\n\r\nDer Zugang zu diesem System wird gespeichert und protokolliert.";

        private string ownerName = "NorreTor";

        /// <summary>
        /// {0} receives the year text from SetCopyrightText and {1} receives ownerName.
        /// </summary>
        private string copyrightFormat = "{0} von {1} – entwickelt im SMT des NorreTor";

        public Footer()
        {
            InitializeComponent();

            // Gives the footer its background as soon as the controls exist; SetTheme sets it
            // again on every theme change.
            BackColor = Theme.FooterBackColor;

            // LinkClick passes each label's first link Description to Process.Start, so this
            // string is what a click opens.
            leftLinkLabel.Links[0].Description = "https://instant.norretor.de";
            centerLinkLabel.Links[0].Description = "https://instant.norretor.de";
            rightLinkLabel.Links[0].Description = "https://instant.norretor.de";

            leftLinkLabel.Font = Theme.Normal;
            centerLinkLabel.Font = Theme.Normal;
            rightLinkLabel.Font = Theme.Normal;

            // Must run after InitializeComponent, because it overwrites the designer placeholder
            // text of the centre label.
            SetCopyrightText();
        }

        protected override void SetTheme(ITheme theme)
        {
            // Runs the base theme handling before this control overrides its own colours and
            // fonts.
            base.SetTheme(theme);

            BackColor = Theme.FooterBackColor;

            // Active, normal and visited states all get one colour, so a label looks the same
            // while pressed and after a visit.
            leftLinkLabel.ActiveLinkColor = Theme.FooterLinkTextColor;
            leftLinkLabel.LinkColor = Theme.FooterLinkTextColor;
            leftLinkLabel.VisitedLinkColor = Theme.FooterLinkTextColor;
            centerLinkLabel.ActiveLinkColor = Theme.FooterLinkTextColor;
            centerLinkLabel.LinkColor = Theme.FooterLinkTextColor;
            centerLinkLabel.VisitedLinkColor = Theme.FooterLinkTextColor;
            rightLinkLabel.ActiveLinkColor = Theme.FooterLinkTextColor;
            rightLinkLabel.LinkColor = Theme.FooterLinkTextColor;
            rightLinkLabel.VisitedLinkColor = Theme.FooterLinkTextColor;

            // This replaces the Normal font set in the constructor whenever a theme is applied.
            leftLinkLabel.Font = Theme.Heading4;
            centerLinkLabel.Font = Theme.Heading4;
            rightLinkLabel.Font = Theme.Heading4;
        }

        private void SetCopyrightText()
        {
            // DateTime.Now is read only when the constructor calls this method, so a footer that
            // stays open into a new year keeps showing the earlier year.
            int startYear = 2015;
            int currentYear = DateTime.Now.Year;
            // Gives a single year when the current year equals the start year, otherwise a range,
            // e.g. 2015 and 2024 give "2015-2024".
            var yearsText = startYear != currentYear ? $"{startYear}-{currentYear}" : $"{currentYear}";
            // The year text goes into {0} and ownerName into {1}.
            centerLinkLabel.Text = string.Format(copyrightFormat, yearsText, ownerName);
        }

        /// <summary>
        /// Wired to the LinkClicked event of all three labels in InitializeComponent.
        /// </summary>
        private void LinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the link's Description with the shell's default handler for it.
            Process.Start(e.Link.Description);
        }

        protected override void UpdateLanguage()
        {
            base.UpdateLanguage();

            // Only the left and right labels are translated.
            leftLinkLabel.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ThemeableControlsFooterLinkLabel1, SelectedLanguage);

            rightLinkLabel.Text = LanguageManager.GetTranslatedItem<LanguageItems>(i => i.ThemeableControlsFooterLinkLabel3, SelectedLanguage);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The fixed colours set here stay in place only until SetTheme replaces them. The five
        /// percent columns split whatever width the 20-pixel column leaves: at the designer width
        /// of 486 px, 466 px remain, giving about 139.8 px for each label column and 23.3 px for
        /// each gap. The labels sit in columns 0, 2 and 4.
        /// </summary>
        private void InitializeComponent()
        {
            leftLinkLabel = new ThemeableLinkLabel();
            centerLinkLabel = new ThemeableLinkLabel();
            rightLinkLabel = new ThemeableLinkLabel();
            tableLayoutPanel = new TableLayoutPanel();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();

            leftLinkLabel.ActiveLinkColor = Color.FromArgb(211, 211, 211);
            leftLinkLabel.Dock = DockStyle.Fill;
            leftLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            leftLinkLabel.LinkColor = Color.FromArgb(202, 0, 61);
            leftLinkLabel.Location = new Point(4, 0);
            leftLinkLabel.Margin = new Padding(4, 0, 4, 0);
            leftLinkLabel.Name = "leftLinkLabel";
            leftLinkLabel.Size = new Size(131, 189);
            leftLinkLabel.TabIndex = 0;
            leftLinkLabel.TabStop = true;
            leftLinkLabel.Text = "leftLinkLabel";
            leftLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
            leftLinkLabel.UseCompatibleTextRendering = true;
            leftLinkLabel.VisitedLinkColor = new DefaultTheme().FooterLinkTextColor;
            leftLinkLabel.LinkClicked += LinkClick;

            centerLinkLabel.ActiveLinkColor = Color.FromArgb(211, 211, 211);
            centerLinkLabel.Dock = DockStyle.Fill;
            centerLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            centerLinkLabel.LinkColor = Color.FromArgb(202, 0, 61);
            centerLinkLabel.Location = new Point(165, 0);
            centerLinkLabel.Name = "centerLinkLabel";
            centerLinkLabel.Size = new Size(133, 189);
            centerLinkLabel.TabIndex = 1;
            centerLinkLabel.TabStop = true;
            centerLinkLabel.Text = "centerLinkLabel";
            centerLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
            centerLinkLabel.VisitedLinkColor = new DefaultTheme().FooterLinkTextColor;
            centerLinkLabel.LinkClicked += LinkClick;

            rightLinkLabel.ActiveLinkColor = Color.FromArgb(211, 211, 211);
            rightLinkLabel.AutoSize = true;
            rightLinkLabel.Dock = DockStyle.Fill;
            rightLinkLabel.LinkBehavior = LinkBehavior.NeverUnderline;
            rightLinkLabel.LinkColor = Color.FromArgb(202, 0, 61);
            rightLinkLabel.Location = new Point(327, 0);
            rightLinkLabel.Name = "rightLinkLabel";
            rightLinkLabel.Size = new Size(133, 189);
            rightLinkLabel.TabIndex = 2;
            rightLinkLabel.TabStop = true;
            rightLinkLabel.Text = "rightLinkLabel";
            rightLinkLabel.TextAlign = ContentAlignment.MiddleCenter;
            rightLinkLabel.VisitedLinkColor = new DefaultTheme().FooterLinkTextColor;
            rightLinkLabel.LinkClicked += LinkClick;

            tableLayoutPanel.ColumnCount = 6;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel.Controls.Add(leftLinkLabel, 0, 0);
            tableLayoutPanel.Controls.Add(centerLinkLabel, 2, 0);
            tableLayoutPanel.Controls.Add(rightLinkLabel, 4, 0);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 1;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel.Size = new Size(486, 189);
            tableLayoutPanel.TabIndex = 2;

            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(tableLayoutPanel);
            Font = new Font("Segoe UI", 12F);
            ForeColor = Color.Black;
            Margin = new Padding(4, 5, 4, 5);
            Name = "Footer";
            Size = new Size(486, 189);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
