using DevExpress.XtraTreeList;

namespace galvotor.Library.UI.Style.DevExpressControls.ThemeableControls
{
    /// <summary>
    /// The tree list of TreelistContainer; GetAllCheckedNodes comes with the tree list.
    /// </summary>
    public class ExtendedTreeList : TreeList
    {
    }
}
