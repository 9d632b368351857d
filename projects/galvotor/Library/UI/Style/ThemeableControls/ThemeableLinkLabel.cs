using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A link label that carries a theme. Its link colours are left to the control that hosts it,
    /// because footer and content links use different theme colours.
    /// </summary>
    public class ThemeableLinkLabel : LinkLabel, IThemeable
    {
        private ITheme _theme;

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
                _theme = value;
            }
        }
    }
}
