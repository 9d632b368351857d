using System.Drawing;

namespace galvotor.Library.UI.Style.Utils
{
    /// <summary>
    /// Fixed colours that do not come from a theme.
    /// </summary>
    public static class Colors
    {
        /// <summary>
        /// Back colour of a list entry while the mouse is over it.
        /// </summary>
        public static Color ButtonHighlight { get; } = Color.FromArgb(218, 218, 218);
    }
}
