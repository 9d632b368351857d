/*
 * Contract for a disposable form that edits a given item or creates one.
 */
using System;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    public interface ICustomEditForm : IDisposable
    {
        bool Edit(object item);

        object Create();
    }
}
