// Stand-in for FastColoredTextBox (FastColoredTextBoxNS.FastColoredTextBox), written from its caller in part 066
// (the SQL editor of the query window): a multi-line WinForms TextBox without syntax colouring. A drop on it is
// raised with the text position under the drop point, as the caret-drop arguments of the host program when it
// has them (galvotor.Library.UI.Style.ThemeableControls.CaretDropEventArgs), else with the plain arguments.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastColoredTextBoxNS
{
    /// <summary>The highlighting languages; the stand-in colours no language.</summary>
    public enum Language
    {
        Custom,
        CSharp,
        VB,
        HTML,
        XML,
        SQL,
        PHP,
        JS,
        Lua,
        JSON
    }

    /// <summary>
    /// A code editor: text, selection, key and drag-and-drop events of a multi-line text box. The settings of the
    /// real editor's drawing (colours, brushes, character size, zoom, paddings) are kept and not drawn.
    /// </summary>
    public class FastColoredTextBox : TextBox, ISupportInitialize
    {
        private const string CaretDropEventArgsTypeName = "galvotor.Library.UI.Style.ThemeableControls.CaretDropEventArgs";

        private static Type caretDropEventArgsType;

        public FastColoredTextBox()
        {
            Multiline = true;
            AcceptsReturn = true;
            AcceptsTab = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
        }

        public Language Language { get; set; }

        public char[] AutoCompleteBracketsList { get; set; } = new char[0];

        public Size AutoScrollMinSize { get; set; }

        public Brush BackBrush { get; set; }

        public int CharHeight { get; set; }

        public int CharWidth { get; set; }

        public Color DisabledColor { get; set; }

        public bool IsReplaceMode { get; set; }

        public Padding Paddings { get; set; }

        public Color SelectionColor { get; set; }

        /// <summary>The zoom in percent (100 is the font's own size).</summary>
        public int Zoom { get; set; } = 100;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Raises DragDrop with the text position under the drop point (screen coordinates in the arguments).
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            var position = GetCharIndexFromPosition(PointToClient(new Point(drgevent.X, drgevent.Y)));
            var type = CaretDropEventArgsType();
            base.OnDragDrop(type == null ? drgevent : (DragEventArgs)Activator.CreateInstance(type, drgevent, position));
        }

        private static Type CaretDropEventArgsType()
        {
            if (caretDropEventArgsType == null)
            {
                caretDropEventArgsType = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(CaretDropEventArgsTypeName, false))
                    .FirstOrDefault(t => t != null && typeof(DragEventArgs).IsAssignableFrom(t));
            }

            return caretDropEventArgsType;
        }
    }
}
