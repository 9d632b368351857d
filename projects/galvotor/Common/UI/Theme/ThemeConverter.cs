using System.Drawing;
using galvotor.Common.Objects.Theme;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Common.UI.Theme
{
    /// <summary>
    /// Turns theme settings from the portal into a theme for the controls: the colours the
    /// settings give and the logo replace those of the default theme, everything else is kept.
    /// </summary>
    public static class ThemeConverter
    {
        public static ITheme Convert(ThemeSettings themeSettings, Image headerLogo)
        {
            var defaults = new DefaultTheme();
            return new SettingsTheme
            {
                ConvertedHeaderLogo = headerLogo,
                ConvertedHeaderBackColor = ToColor(themeSettings.HeaderBackColor, defaults.HeaderBackColor),
                ConvertedFooterBackColor = ToColor(themeSettings.FooterBackColor, defaults.FooterBackColor),
                ConvertedContentBackColor = ToColor(themeSettings.ContentBackColor, defaults.ContentBackColor),
                ConvertedForeColor = ToColor(themeSettings.ForeColor, defaults.ForeColor),
                ConvertedColorHeading1 = ToColor(themeSettings.ColorHeading1, defaults.ColorHeading1)
            };
        }

        /// <summary>
        /// An HTML colour such as "#1F3A5F" or "Red"; an empty value keeps the default.
        /// </summary>
        private static Color ToColor(string htmlColor, Color defaultColor)
        {
            return string.IsNullOrWhiteSpace(htmlColor) ? defaultColor : ColorTranslator.FromHtml(htmlColor.Trim());
        }

        /// <summary>
        /// The default theme with the converted values; ITheme is listed again so that its
        /// members map to the ones declared here.
        /// </summary>
        private sealed class SettingsTheme : DefaultTheme, ITheme
        {
            internal Image ConvertedHeaderLogo;
            internal Color ConvertedHeaderBackColor;
            internal Color ConvertedFooterBackColor;
            internal Color ConvertedContentBackColor;
            internal Color ConvertedForeColor;
            internal Color ConvertedColorHeading1;

            public new Image HeaderLogo => ConvertedHeaderLogo;
            public new Color HeaderBackColor => ConvertedHeaderBackColor;
            public new Color FooterBackColor => ConvertedFooterBackColor;
            public new Color ContentBackColor => ConvertedContentBackColor;
            public new Color ForeColor => ConvertedForeColor;
            public new Color ColorHeading1 => ConvertedColorHeading1;
        }
    }
}
