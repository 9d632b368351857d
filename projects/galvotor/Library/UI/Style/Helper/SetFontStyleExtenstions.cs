/*
 * Applies a theme's named font and its matching color to a control. SetFontStyle maps a
 * FontStyleEnum value to a font and color pair from the control's own theme, and SetFont assigns
 * both on the control's UI thread.
 */
using galvotor.Library.UI.Style.Theme;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.Helper
{
    public static class SetFontStyleExtenstions
    {
        public static void SetFontStyle(this IThemeable themeable, FontStyleEnum fontStyle)
        {
            // Themeable objects that are not Controls are ignored, and an unlisted style leaves
            // the control unchanged.
            if (themeable is Control control)
            {
                switch (fontStyle)
                {
                    case FontStyleEnum.Normal:
                        SetFont(control, themeable.Theme.Normal, themeable.Theme.ForeColor);
                        break;
                    case FontStyleEnum.Heading1:
                        SetFont(control, themeable.Theme.Heading1, themeable.Theme.ColorHeading1);
                        break;
                    case FontStyleEnum.Heading2:
                        SetFont(control, themeable.Theme.Heading2, themeable.Theme.ColorHeading2);
                        break;
                    case FontStyleEnum.Heading3:
                        SetFont(control, themeable.Theme.Heading3, themeable.Theme.ColorHeading3);
                        break;
                    case FontStyleEnum.Heading4:
                        SetFont(control, themeable.Theme.Heading4, themeable.Theme.ColorHeading4);
                        break;
                    default:
                        break;
                }
            }
        }

        public static void SetFont(Control control, Font font, Color foreColor)
        {
            // Invoke blocks the caller until the recursive call has set both properties on the UI
            // thread, so the font is already in place when SetFont returns.
            if (control.InvokeRequired)
            {
                control.Invoke(new MethodInvoker(() => SetFont(control, font, foreColor)));
            }
            else
            {
                control.Font = font;
                control.ForeColor = foreColor;
            }
        }
    }
}
