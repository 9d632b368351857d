/*
 * Extension methods for DevExpress tree lists: one collects every node visited by the nodes
 * iterator, one returns the first node whose value in a given column matches, and one returns the
 * node under a point given in screen coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.Linq;
using DevExpress.XtraTreeList.Nodes.Operations;
using galvotor.Library.TypeHandling;

namespace galvotor.Library.UI.Style.DevExpressControls
{
    public static class TreeListExtensions
    {
        public static TreeListNode GetNodeWithColumnValue(this TreeList treeList, object columnId, object columnValue)
        {
            // The cell value goes through Nz before the object equality check, so columnValue must
            // match the converted value's type; when nothing matches, the result is null.
            return treeList.GetAllNodes().Where(t => Equals(t.GetValue(columnId)?.Nz(), columnValue)).FirstOrDefault();
        }

        public static IEnumerable<TreeListNode> GetAllNodes(this TreeList treeList)
        {
            List<TreeListNode> treeListNodes = new List<TreeListNode>();

            treeList.NodesIterator.DoOperation(delegate (TreeListNode node)
            {
                treeListNodes.Add(node);
            });

            return treeListNodes;
        }

        public static TreeListNode GetNode(this TreeList treeList, Point p)
        {
            // The point is converted from screen to client coordinates before the hit test; the
            // node is null when no node is at that point.
            Point point = treeList.PointToClient(p);
            return treeList.CalcHitInfo(point).Node;
        }
    }
}
