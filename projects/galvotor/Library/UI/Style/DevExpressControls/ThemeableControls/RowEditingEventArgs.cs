using System.ComponentModel;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// A row about to be edited (null for a new row); Cancel stops the edit form.
    /// </summary>
    public class RowEditingEventArgs : CancelEventArgs
    {
        public RowEditingEventArgs(object row)
        {
            Row = row;
        }

        public object Row { get; }
    }
}
