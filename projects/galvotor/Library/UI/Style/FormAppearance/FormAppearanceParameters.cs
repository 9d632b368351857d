/*
 * Holds a form's window state, desktop bounds and location as plain get/set properties, which
 * FormAppearance copies to and from a form by matching these names.
 */
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.FormAppearance
{
    public class FormAppearanceParameters
    {
        private FormWindowState windowState;
        private Rectangle desktopBounds;
        private Point location;

        public FormWindowState WindowState { get => windowState; set => windowState = value; }
        public Rectangle DesktopBounds { get => desktopBounds; set => desktopBounds = value; }
        public Point Location { get => location; set => location = value; }
    }

}
