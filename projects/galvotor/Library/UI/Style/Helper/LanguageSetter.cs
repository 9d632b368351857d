/*
 * Keeps one language code for the whole application, "en" by default, and pushes it to every
 * ILocalizable control under a window. SetLanguage remembers the last top-level control it found,
 * so that a later call from a control with no top-level parent still updates that window.
 */
using galvotor.Library.UI.Style.Localization;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.Helper
{
    public class LanguageSetter
    {
        private static string globalLanguageCode;

        public static string GlobalLanguageCode
        {
            get
            {
              // A null value, including one assigned on purpose, falls back to "en" on the next
              // read.
              if (globalLanguageCode == null)
                {
                    globalLanguageCode = "en";
                }

                return globalLanguageCode;
            }
            set { globalLanguageCode = value; }
        }

        private static Control TopLevelControl;

        public static void SetLanguage(Control control, string languageCode)
        {
            GlobalLanguageCode = languageCode;

            if (control.TopLevelControl != null)
            {
                TopLevelControl = control.TopLevelControl;
            }
            if (TopLevelControl != null)
            {
                ChangeLanguage(TopLevelControl);
            }

            // A control that is not yet inside a form also has its own topmost parent chain
            // updated, unless it is the remembered control itself.
            if (control.TopLevelControl == null && (TopLevelControl != control))
            {
                ChangeLanguage(control.GetTopMostParent());
            }
        }

        private static void ChangeLanguage(Control TopLevelControl)
        {
            // ToList takes a snapshot of the matches before SelectedLanguage is set on them.
            foreach (Control item in TopLevelControl.GetSubControls().Where(c=>c is ILocalizable).ToList())
            {
                var localizable = (ILocalizable)item;
                localizable.SelectedLanguage = GlobalLanguageCode;
            }
        }
    }
}
