using System.ComponentModel;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// A row about to be added (or just added): a handler may supply NewRow or set Cancel.
    /// </summary>
    public class RowCreatingEventArgs : CancelEventArgs
    {
        public object NewRow { get; set; }
    }
}
