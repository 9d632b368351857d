using System;
using System.Drawing;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    /// <summary>
    /// A themeable button as wide as its text and image; the width follows every text change and
    /// UpdateWidth after an image change.
    /// </summary>
    public class AutoWidthButton : ThemeableButton
    {
        public void UpdateWidth()
        {
            Size textSize = TextRenderer.MeasureText(Text ?? string.Empty, Font);
            int imageWidth = Image != null ? Image.Width + 4 : 0;
            // Example: 60 pixels of text and a 16 pixel image give 60 + 20 + 16 = 96.
            Width = textSize.Width + imageWidth + Padding.Horizontal + 16;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateWidth();
        }
    }
}
