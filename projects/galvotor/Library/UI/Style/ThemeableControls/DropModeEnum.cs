/*
 * Names two drop modes, with Classic at value 0 as the default.
 */
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.ThemeableControls
{
    public enum DropModeEnum
    {
        Classic,
        InsertAtCaret
    }
}
