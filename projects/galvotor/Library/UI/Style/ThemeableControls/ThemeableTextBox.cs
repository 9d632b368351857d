/*
 * A text box with a theme, a font style and optional automatic scroll bars. Setting Theme or
 * FontStyle reapplies the font through SetFontStyle, and InitLayout assigns the global theme when
 * the box joins a parent. Text changes, resizes and setting AutoDisplayScrollBars all call
 * UpdateScrollBars, which shows the vertical bar only while the wrapped text is taller than the
 * box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A text box whose font comes from FontStyle through the current theme. With
    /// AutoDisplayScrollBars a multi-line box shows its vertical scroll bar only while the text is
    /// longer than the box.
    /// </summary>
    public class ThemeableTextBox : TextBox, IThemeable
    {
        private ITheme _theme;
        private FontStyleEnum _fontStyle;
        private bool _autoDisplayScrollBars;

        /// <summary>
        /// The Normal style is applied here, before any theme, so the box has a font before it
        /// joins a parent.
        /// </summary>
        public ThemeableTextBox()
        {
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
        /// Turning this on checks the scroll bars at once. Turning it off leaves ScrollBars as it
        /// last was, because UpdateScrollBars then returns early.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoDisplayScrollBars
        {
            get
            {
                return _autoDisplayScrollBars;
            }
            set
            {
                _autoDisplayScrollBars = value;
                UpdateScrollBars();
            }
        }

        protected virtual void SetTheme(ITheme theme)
        {
            _theme = theme;
            this.SetFontStyle(_fontStyle);
        }

        protected override void InitLayout()
        {
            base.InitLayout();
            this.Theme = ThemeSetter.GlobalTheme;
        }

        /// <summary>
        /// New text can change whether it still fits, so the height is measured again.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateScrollBars();
        }

        /// <summary>
        /// A new width changes where the lines wrap, and a new height changes the room available,
        /// so both need a new check.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        /// <summary>
        /// Compares the height the text needs at the box's width with the box's inner height.
        /// </summary>
        private void UpdateScrollBars()
        {
            // Single-line boxes, and boxes without the option, keep whatever ScrollBars they
            // already have.
            if (!_autoDisplayScrollBars || !Multiline)
            {
                return;
            }

            // The width is fixed to ClientSize.Width and the height is unbounded, so WordBreak
            // wraps the text as the box does and the result is its full height. The trailing space
            // makes a final empty line after a line break count too.
            var textSize = TextRenderer.MeasureText(Text + " ", Font, new System.Drawing.Size(ClientSize.Width, int.MaxValue),
                TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            // Example: text measuring 120 pixels high in a box with ClientSize.Height 100 gets
            // Vertical, while text 100 pixels high or less gets None.
            var needed = textSize.Height > ClientSize.Height ? ScrollBars.Vertical : ScrollBars.None;
            if (ScrollBars != needed)
            {
                ScrollBars = needed;
            }
        }
    }
}
