/*
 * A flat radio button that keeps a theme and a font style. Setting either one reapplies the font
 * through SetFontStyle, and InitLayout, run when the button joins a parent, swaps in the global
 * theme, which also resets the background to transparent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A flat radio button with a transparent background whose font comes from FontStyle through
    /// the current theme.
    /// </summary>
    public class ThemeableRadioButton : RadioButton, IThemeable
    {
        private ITheme _theme;
        private FontStyleEnum _fontStyle;

        /// <summary>
        /// The font style is applied here, before any theme is set, so the button has a font even
        /// before it joins a parent.
        /// </summary>
        public ThemeableRadioButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FontStyle = FontStyleEnum.Normal;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ITheme Theme
        {
            get
            {
                if (_theme == null)
                {
                    _theme = ThemeSetter.GlobalTheme;
                }

                return _theme;
            }
            set
            {
                SetTheme(value);
            }
        }

        [DefaultValue(FontStyleEnum.Normal)]
        public virtual FontStyleEnum FontStyle
        {
            get
            {
                return _fontStyle;
            }
            set
            {
                _fontStyle = value;
                this.SetFontStyle(value);
            }
        }

        /// <summary>
        /// Runs on every Theme assignment. It stores the theme first, because the font is then
        /// reapplied from the stored style and should follow the new theme, and it sets the back
        /// colour to Transparent each time.
        /// </summary>
        protected virtual void SetTheme(ITheme theme)
        {
            _theme = theme;
            this.BackColor = Color.Transparent;
            this.SetFontStyle(_fontStyle);
        }

        /// <summary>
        /// Joining a parent assigns the global theme, replacing any theme set through Theme before
        /// that.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();
            this.Theme = ThemeSetter.GlobalTheme;
        }
    }
}
