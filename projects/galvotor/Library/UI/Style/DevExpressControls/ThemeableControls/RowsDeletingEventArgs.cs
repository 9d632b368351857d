using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// The rows about to be deleted, taken when the event is raised; Cancel keeps them all.
    /// </summary>
    public class RowsDeletingEventArgs : CancelEventArgs
    {
        public RowsDeletingEventArgs(SelectedRowCollection rows)
        {
            Rows = rows.ToList();
        }

        public IList<object> Rows { get; }
    }
}
