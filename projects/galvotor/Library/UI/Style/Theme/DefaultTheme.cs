/*
 * Supplies fixed colours and fonts through ITheme. Every property returns a constant or a static
 * shared value, so instances carry no state of their own and any two return the same objects.
 * Three shared colours tie areas together: changing one changes every property that returns it.
 */
using System.Drawing;

namespace galvotor.Library.UI.Style.Theme
{
    /// <summary>
    /// The theme used until a contract's theme is loaded: light grey header and footer, white
    /// content, the red accent of the links, Segoe UI fonts. It has no logo.
    /// </summary>
    public class DefaultTheme : ITheme
    {
        /// <summary>
        /// Returned for both link colours, Heading1 and the nav button highlight.
        /// </summary>
        private static readonly Color Accent = Color.FromArgb(202, 0, 61);
        /// <summary>
        /// Background of the header, the footer and the grid column headers.
        /// </summary>
        private static readonly Color LightGrey = Color.FromArgb(230, 230, 230);
        /// <summary>
        /// Used for the cell highlight, the alternating rows and the group panel background.
        /// </summary>
        private static readonly Color PaleGrey = Color.FromArgb(242, 242, 242);

        // Fonts are shared by every instance, so asking a theme for a font many times creates none.
        private static readonly Font NormalFont = new Font("Segoe UI", 10F);
        private static readonly Font Heading1Font = new Font("Segoe UI", 16F, FontStyle.Bold);
        private static readonly Font Heading2Font = new Font("Segoe UI", 14F);
        private static readonly Font Heading3Font = new Font("Segoe UI", 12F, FontStyle.Bold);
        private static readonly Font Heading4Font = new Font("Segoe UI", 10F, FontStyle.Bold);

        public Image HeaderLogo => null;

        public Color HeaderBackColor => LightGrey;
        public Color FooterBackColor => LightGrey;
        public Color FooterLinkTextColor => Accent;
        public Color ContentBackColor => Color.White;
        public Color ContentLinkTextColor => Accent;
        public Color ForeColor => Color.Black;
        public Color CellColorHighlight => PaleGrey;
        /// <summary>
        /// Darker than the LightGrey header (200 against 230 per channel), so a highlighted header
        /// button stands out.
        /// </summary>
        public Color HeaderButtonHighlight => Color.FromArgb(200, 200, 200);

        public Color ColorHeading1 => Accent;
        public Color ColorHeading2 => Color.Black;
        public Color ColorHeading3 => Color.Black;
        /// <summary>
        /// Dark grey sets Heading4 apart from the black Heading2 and Heading3.
        /// </summary>
        public Color ColorHeading4 => Color.FromArgb(64, 64, 64);

        public Font Normal => NormalFont;
        public Font Heading1 => Heading1Font;
        public Font Heading2 => Heading2Font;
        public Font Heading3 => Heading3Font;
        public Font Heading4 => Heading4Font;

        /// <summary>
        /// The same Font object as Normal, so grid text and normal text are one size.
        /// </summary>
        public Font GridViewFont => NormalFont;
        public Color GridViewColumnHeaderColor => LightGrey;

        public Color ColorInformation => Color.FromArgb(0, 120, 215);
        public Color ColorSuccess => Color.FromArgb(16, 124, 16);
        public Color ColorWarning => Color.FromArgb(255, 140, 0);
        public Color ColorError => Color.FromArgb(232, 17, 35);
        public Color AlternatingRowsDefaultBackColor => PaleGrey;
        public Color IconColor => Color.FromArgb(64, 64, 64);
        public Color NavButtonBackColorHighlight => Accent;
        public Color NavButtonSelectedForeColor => Color.White;
        public Color GridViewGroupPanelBackColor => PaleGrey;
        public Color GridViewGroupPanelForeColor => Color.Black;
        /// <summary>
        /// Matches ContentBackColor, so an empty grid area blends into the content.
        /// </summary>
        public Color GridViewDefaultBackColor => Color.White;
    }
}
