using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.Controls
{
    /// <summary>
    /// Tab control whose tabs close either by a click on the drawn box at the right end of the
    /// header or by a middle click anywhere on the header.
    /// </summary>
    public class TabControlWithCloseButton : TabControl
    {
        public TabControlWithCloseButton()
        {
            // Set Sizemode to `Fixed`, or the close buttons won't be shown
            SizeMode = TabSizeMode.Fixed;
            // This is required for OnDrawItem to be fired
            DrawMode = TabDrawMode.OwnerDrawFixed;

            // Couple the two events with our custom methods
            DrawItem += OnDrawControl;
            MouseClick += OnMouseClick;
        }

        private void OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                // Picks the first tab whose header rectangle contains the click; a middle click
                // outside every header finds none and removes nothing.
                TabPage tabPage = TabPages.Cast<TabPage>().Where((_, index) => GetTabRect(index).Contains(e.Location)).FirstOrDefault();
                if (tabPage != null)
                {
                    TabPages.Remove(tabPage);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < TabPages.Count; i++)
                {
                    // Check if the close button was clicked and remove the tab page
                    Rectangle closeButton = GetCloseButtonRect(i);
                    // Only the left button is tested against the close box; a left click elsewhere
                    // on the header falls through and just selects the tab.
                    if (closeButton.Contains(e.Location))
                    {
                        TabPages.RemoveAt(i);
                        // Removing shifts later indexes down, so the loop stops after the first
                        // hit instead of testing the shifted tabs.
                        break;
                    }
                }
            }
        }

        // This method computes the location and size of our close button
        private Rectangle GetCloseButtonRect(int index)
        {
            var tabRect = GetTabRect(index);
            // Square inset 4 pixels from the top and right of the header, sized to the header
            // height less 8; a 24-pixel-high tab ending at x=100 gives a 16x16 box at x=80.
            return new Rectangle(tabRect.Right - tabRect.Height + 4, tabRect.Top + 4, tabRect.Height - 8, tabRect.Height - 8);
        }

        // Here's where we do the actual drawing of our TabPages
        private void OnDrawControl(object sender, DrawItemEventArgs e)
        {
            // Get the size of the close symbol
            var closeSymbolSize = e.Graphics.MeasureString("ðŸ—™", e.Font);
            // Compute the location of the close symbol
            var closeButtonRect = GetCloseButtonRect(e.Index);
            // Draw the close button.
            e.Graphics.DrawString("ðŸ—™", e.Font, Brushes.Black, closeButtonRect.Left + (closeButtonRect.Width - closeSymbolSize.Width) / 2, closeButtonRect.Top + (closeButtonRect.Height - closeSymbolSize.Height) / 2);
            // Draw the tab page. This will be placed to the left of the close button.
            e.Graphics.DrawString(TabPages[e.Index].Text, e.Font, Brushes.Black, e.Bounds.Left + 12, e.Bounds.Top + 4);
            e.Graphics.DrawRectangle(new Pen(Color.Gray), closeButtonRect);

            // Draws the focus rectangle only when the event's state says the tab has focus.
            e.DrawFocusRectangle();
        }
    }
}
