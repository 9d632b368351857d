using System.ComponentModel;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableComponents
{
    /// <summary>
    /// The error icon shown next to an input whose value is not valid.
    /// </summary>
    public class ThemeableErrorProvider : ErrorProvider
    {
        public ThemeableErrorProvider()
        {
        }

        public ThemeableErrorProvider(IContainer container) : base(container)
        {
        }
    }
}
