using System.ComponentModel;
using System.Windows.Forms;
using galvotor.Library.UI.Style.Helper;
using galvotor.Library.UI.Style.Localization;
using galvotor.Library.UI.Style.Theme;

namespace galvotor.Library.UI.Style.ThemeableForms
{
    /// <summary>
    /// Base of the themeable forms: a theme and a language code, both the global ones until others
    /// are set. Setting SelectedLanguage goes through SetLanguage, which stores the code and runs
    /// UpdateLanguage.
    /// </summary>
    public class ThemeableFormBase : Form, IThemeable, ILocalizable
    {
        private ITheme _theme;
        private string _selectedLanguage;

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

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedLanguage
        {
            get
            {
                if (_selectedLanguage == null)
                {
                    _selectedLanguage = LanguageSetter.GlobalLanguageCode;
                }

                return _selectedLanguage;
            }
            set
            {
                SetLanguage(value);
            }
        }

        protected virtual void SetTheme(ITheme theme)
        {
            _theme = theme;
        }

        /// <summary>
        /// Overrides call this first, so SelectedLanguage already holds the new code when they read
        /// their texts.
        /// </summary>
        protected virtual void SetLanguage(string languageCode)
        {
            _selectedLanguage = languageCode;
            UpdateLanguage();
        }

        protected virtual void UpdateLanguage()
        {
        }
    }
}
