using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using galvotor.Library.UI.Style.ThemeableControls.Enum;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A themeable text box that takes only the keys InputType allows: digits for Integer, digits
    /// and one decimal separator of the current culture for Decimal, anything for General. Control
    /// keys such as backspace always pass.
    /// </summary>
    public class ThemeableNumericTextBox : ThemeableTextBox
    {
        [DefaultValue(InputTypeEnum.Integer)]
        public InputTypeEnum InputType { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            if (e.Handled || char.IsControl(e.KeyChar) || InputType == InputTypeEnum.General)
            {
                return;
            }

            if (char.IsDigit(e.KeyChar))
            {
                return;
            }

            // Example: in a German culture "12,5" is typed with ',' and a second ',' is refused.
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool isSeparator = separator.Length == 1 && e.KeyChar == separator[0];
            if (InputType == InputTypeEnum.Decimal && isSeparator && !Text.Contains(separator))
            {
                return;
            }

            e.Handled = true;
        }
    }
}
