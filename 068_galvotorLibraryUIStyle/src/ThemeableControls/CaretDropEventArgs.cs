using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A drop on a text control together with the text position (caret) under the drop point.
    /// </summary>
    public class CaretDropEventArgs : DragEventArgs
    {
        public CaretDropEventArgs(DragEventArgs e, int caretPosition)
            : base(e.Data, e.KeyState, e.X, e.Y, e.AllowedEffect, e.Effect)
        {
            CaretPosition = caretPosition;
        }

        public int CaretPosition { get; }
    }
}
