using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Localization;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// Base of the themeable user controls: a theme (the global one until another is set) and a
    /// language code (the global one until another is set). Derived controls apply the theme in
    /// SetTheme and read their texts in UpdateLanguage.
    /// </summary>
    public class ThemeableUserControlBase : UserControl, IThemeable, ILocalizable
    {
        private ITheme _theme;
        private string _selectedLanguage;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ITheme Theme
        {
            get
            {
                // With no theme set, the getter falls back to the global theme and keeps it.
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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedLanguage
        {
            get
            {
                // Taken from the global language code on first read and then kept.
                if (_selectedLanguage == null)
                {
                    _selectedLanguage = LanguageSetter.GlobalLanguageCode;
                }

                return _selectedLanguage;
            }
            set
            {
                _selectedLanguage = value;
                UpdateLanguage();
            }
        }

        /// <summary>
        /// Stores the theme; overrides call this first and then read Theme.
        /// </summary>
        protected virtual void SetTheme(ITheme theme)
        {
            _theme = theme;
        }

        /// <summary>
        /// Runs each time SelectedLanguage is set; overrides read their texts for SelectedLanguage.
        /// </summary>
        protected virtual void UpdateLanguage()
        {
        }

        /// <summary>
        /// The language items of type T in the selected language.
        /// </summary>
        protected T Language<T>() where T : LanguageItemsBase, new()
        {
            return LanguageManager.Language<T>(SelectedLanguage);
        }

        /// <summary>
        /// The global theme is applied when the control joins a parent, like the other themeable
        /// controls do.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();
            Theme = ThemeSetter.GlobalTheme;
        }
    }
}
