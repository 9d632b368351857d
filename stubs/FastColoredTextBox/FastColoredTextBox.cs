// Stand-in for FastColoredTextBox (FastColoredTextBoxNS.FastColoredTextBox), written from its caller in galvotor.Library.UI.DataProviders
// (the SQL editor of the query window): a multi-line WinForms TextBox without syntax colouring. Like the real
// editor, it raises a drop with the plain arguments and gives the text position under a point with PointToPosition.
using System.ComponentModel;
using System.Drawing;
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

        /// <summary>The text position (character index) under a point in client coordinates.</summary>
        public int PointToPosition(Point point)
        {
            return GetCharIndexFromPosition(point);
        }
    }
}
