using System.Collections.Generic;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.Helper
{
    public static class ControlExtensions
    {
        /// <summary>
        /// The control itself followed by all controls below it, depth first, so a window's own
        /// theme or language is set together with its children.
        /// </summary>
        public static IEnumerable<Control> GetSubControls(this Control control)
        {
            yield return control;

            foreach (Control child in control.Controls)
            {
                foreach (Control subControl in child.GetSubControls())
                {
                    yield return subControl;
                }
            }
        }

        /// <summary>
        /// The outermost parent of a control; the control itself when it has no parent.
        /// </summary>
        public static Control GetTopMostParent(this Control control)
        {
            Control topMost = control;
            while (topMost.Parent != null)
            {
                topMost = topMost.Parent;
            }

            return topMost;
        }
    }
}
