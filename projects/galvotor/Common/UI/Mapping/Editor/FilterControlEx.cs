/*
 * Subclasses the DevExpress FilterControl without adding, overriding or changing any member.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace galvotor.Common.UI.Mapping.Editor
{
    public class FilterControlEx : DevExpress.XtraEditors.FilterControl
    {


    }
}
