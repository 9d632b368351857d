/*
 * A DevExpress tree-list lookup editor that stores a theme and a font style and reapplies the font
 * style through the SetFontStyle extension whenever either one is assigned. When its layout is
 * first initialized, it takes the global theme again, so the stored font style is applied at least
 * once.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Properties;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public class ThemeableTreeListLookupEdit : TreeListLookUpEdit, IThemeable
    {
        private FontStyleEnum _fontStyle;
        private ITheme _theme = ThemeSetter.GlobalTheme;

        public ThemeableTreeListLookupEdit()
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ITheme Theme
        {
            get => _theme;
            set
            {
                _theme = value;
                SetTheme();
            }
        }

        public virtual FontStyleEnum FontStyle
        {
            get => _fontStyle;
            set
            {
                _fontStyle = value;
                this.SetFontStyle(_fontStyle);
            }
        }

        private void SetTheme()
        {
            this.SetFontStyle(_fontStyle);
        }

        protected override void InitLayout()
        {
            base.InitLayout();

            // This goes through the property rather than the field so that SetTheme runs, even
            // though the field already starts from the same global theme.
            Theme = ThemeSetter.GlobalTheme;
        }
    }
}
