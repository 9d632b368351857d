using System;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// The data object of the grid row an event is about.
    /// </summary>
    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(object row)
        {
            Row = row;
        }

        public object Row { get; }
    }
}
