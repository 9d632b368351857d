/*
 * Carries the one control that a ButtonCollection event reports as added or removed.
 */
using System;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(Control button)
        {
            Button = button;
        }

        public Control Button { get; }
    }
}
