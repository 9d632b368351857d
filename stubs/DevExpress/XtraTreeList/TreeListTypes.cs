// Stand-in for DevExpress (XtraTreeList columns, nodes, menus, options and event arguments), written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>A value slot of the tree list's nodes; the shown column with the lowest VisibleIndex gives the node text.</summary>
    public class TreeListColumn
    {
        private int _visibleIndex = -1;

        internal TreeListColumn(TreeList treeList)
        {
            TreeList = treeList;
        }

        internal TreeList TreeList { get; }

        /// <summary>Name of the value; also the column's header in exports.</summary>
        public string FieldName { get; set; } = string.Empty;

        public int VisibleIndex
        {
            get => _visibleIndex;
            set
            {
                _visibleIndex = value < 0 ? -1 : value;
                TreeList.RefreshNodeTexts();
            }
        }

        public bool Visible
        {
            get => _visibleIndex >= 0;
            set
            {
                if (value == Visible) return;
                VisibleIndex = value ? TreeList.Columns.Max(c => c.VisibleIndex) + 1 : -1;
            }
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> _columns = new List<TreeListColumn>();
        private readonly TreeList _treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>A new hidden column; set FieldName and VisibleIndex/Visible.</summary>
        public TreeListColumn Add()
        {
            var column = new TreeListColumn(_treeList);
            _columns.Add(column);
            return column;
        }

        internal int IndexOf(TreeListColumn column)
        {
            return _columns.IndexOf(column);
        }

        internal int IndexOfField(string fieldName)
        {
            return _columns.FindIndex(c => c.FieldName == fieldName);
        }

        public IEnumerator<TreeListColumn> GetEnumerator()
        {
            return _columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList, shown as a TreeView node; its values are kept by column.</summary>
    public class TreeListNode
    {
        internal TreeListNode(TreeList treeList, TreeNode treeNode, object[] values)
        {
            TreeList = treeList;
            TreeNode = treeNode;
            Values = values ?? new object[0];
            treeNode.Tag = this;
            Nodes = new TreeListNodes(treeNode.Nodes);
        }

        internal TreeList TreeList { get; }
        internal TreeNode TreeNode { get; }
        internal object[] Values { get; }

        /// <summary>Free slot for the caller's own data.</summary>
        public object Tag { get; set; }

        public TreeListNodes Nodes { get; }

        public TreeListNode ParentNode => TreeNode.Parent?.Tag as TreeListNode;

        /// <summary>True shows the expand button even before children are added (children are then added in BeforeExpand).</summary>
        public bool HasChildren
        {
            get => TreeNode.Nodes.Count > 0;
            set
            {
                var placeholder = TreeNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Tag == null);
                if (value && TreeNode.Nodes.Count == 0) TreeNode.Nodes.Add(new TreeNode());
                else if (!value && placeholder != null) TreeNode.Nodes.Remove(placeholder);
            }
        }

        public int ImageIndex
        {
            get => TreeNode.ImageIndex;
            set => TreeNode.ImageIndex = value;
        }

        public int SelectImageIndex
        {
            get => TreeNode.SelectedImageIndex;
            set => TreeNode.SelectedImageIndex = value;
        }

        /// <summary>Setting it ticks or clears the node's box without raising BeforeCheckNode.</summary>
        public CheckState CheckState
        {
            get => TreeNode.Checked ? CheckState.Checked : CheckState.Unchecked;
            set => TreeList.SetChecked(this, value == CheckState.Checked);
        }

        /// <summary>The value in a column, given as the column, its field name or its index.</summary>
        public object GetValue(object column)
        {
            int index;
            if (column is TreeListColumn treeListColumn) index = TreeList.Columns.IndexOf(treeListColumn);
            else if (column is string fieldName) index = TreeList.Columns.IndexOfField(fieldName);
            else if (column is int i) index = i;
            else index = -1;
            return index >= 0 && index < Values.Length ? Values[index] : null;
        }

        public void Expand()
        {
            TreeNode.Expand();
        }
    }

    /// <summary>The child nodes of a node or the tree list's top nodes.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeNodeCollection _treeNodes;

        internal TreeListNodes(TreeNodeCollection treeNodes)
        {
            _treeNodes = treeNodes;
        }

        public int Count => this.Count<TreeListNode>();

        public TreeListNode FirstNode => this.FirstOrDefault();

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _treeNodes.Cast<TreeNode>().Select(n => n.Tag).OfType<TreeListNode>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public class TreeListNodesIterator
    {
        private readonly TreeList _treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>Calls the operation for every node added so far, parents before their children.</summary>
        public void DoOperation(Action<TreeListNode> operation)
        {
            foreach (var node in _treeList.AllNodes()) operation(node);
        }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>The context menu of a node.</summary>
    public class TreeListNodeMenu : DXPopupMenu
    {
        internal TreeListNodeMenu(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    /// <summary>The context menu of the tree list outside its nodes.</summary>
    public class TreeListColumnMenu : DXPopupMenu
    {
    }
}

namespace DevExpress.XtraTreeList
{
    public enum FilterMode
    {
        Default,
        Smart
    }

    public enum FindMode
    {
        Default,
        Always
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        /// <summary>True ticks or clears a node's children with it.</summary>
        public bool AllowRecursiveNodeChecking { get; set; }
    }

    public class TreeListOptionsView
    {
        internal Action Changed;
        private bool _showHorzLines = true;
        private bool _showVertLines = true;
        private bool _showCheckBoxes;

        /// <summary>With ShowVertLines: the tree view's lines between the nodes.</summary>
        public bool ShowHorzLines { get => _showHorzLines; set { _showHorzLines = value; Changed?.Invoke(); } }

        public bool ShowVertLines { get => _showVertLines; set { _showVertLines = value; Changed?.Invoke(); } }

        /// <summary>The indicator column of the tree list; the tree view has none.</summary>
        public bool ShowIndicator { get; set; } = true;

        public bool ShowCheckBoxes { get => _showCheckBoxes; set { _showCheckBoxes = value; Changed?.Invoke(); } }
    }

    /// <summary>Settings of the column filters, which the tree view does not offer.</summary>
    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
        public bool ExpandNodesOnFiltering { get; set; }
        public bool ShowAllValuesInCheckedFilterPopup { get; set; }
    }

    public class TreeListOptionsFind
    {
        internal Action Changed;
        private bool _allowFindPanel;
        private FindMode _findMode;

        /// <summary>With FindMode Always: a find box above the nodes; typing selects the first node whose text contains it.</summary>
        public bool AllowFindPanel { get => _allowFindPanel; set { _allowFindPanel = value; Changed?.Invoke(); } }

        public FindMode FindMode { get => _findMode; set { _findMode = value; Changed?.Invoke(); } }

        public bool AllowIncrementalSearch { get; set; }

        /// <summary>True empties the find box when it is hidden.</summary>
        public bool ClearFindOnClose { get; set; } = true;

        public bool ShowCloseButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
    }

    public class TreeListAppearanceCollection
    {
        internal TreeListAppearanceCollection()
        {
        }

        /// <summary>Colours of the selected node.</summary>
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();

        /// <summary>Colours of the selected node while the tree has the focus.</summary>
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        /// <summary>The node at the point; null when there is none.</summary>
        public TreeListNode Node { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    /// <summary>Raised before a context menu shows: a TreeListNodeMenu on a node, else a TreeListColumnMenu. Empty menus are not shown.</summary>
    public class PopupMenuShowingEventArgs : EventArgs
    {
        internal PopupMenuShowingEventArgs(DXPopupMenu menu)
        {
            Menu = menu;
        }

        public DXPopupMenu Menu { get; }
    }

    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class BeforeExpandEventArgs : EventArgs
    {
        internal BeforeExpandEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    /// <summary>Raised when the user ticks or clears a node's box; State is the new state.</summary>
    public class CheckNodeEventArgs : EventArgs
    {
        internal CheckNodeEventArgs(TreeListNode node, CheckState state)
        {
            Node = node;
            State = state;
        }

        public TreeListNode Node { get; }
        public CheckState State { get; }
    }

    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);

    /// <summary>
    /// Asked for a node whose box the user is about to tick: Handled true means the node has no box, and the
    /// tick is refused.
    /// </summary>
    public class CustomDrawNodeCheckBoxEventArgs : EventArgs
    {
        internal CustomDrawNodeCheckBoxEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
        public bool Handled { get; set; }
    }

    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);

    /// <summary>Image shown while a node is dragged (-1: none); the stand-in drags no nodes, so it is never asked.</summary>
    public class CalcNodeDragImageIndexEventArgs : EventArgs
    {
        public int ImageIndex { get; set; }
    }

    /// <summary>Whether a node may be dragged; the stand-in drags no nodes.</summary>
    public class BeforeDragNodeEventArgs : EventArgs
    {
        public bool CanDrag { get; set; } = true;
    }
}
