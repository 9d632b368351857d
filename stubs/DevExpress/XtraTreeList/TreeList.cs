// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeList, shown through a WinForms TreeView), written from the project's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree of nodes added with AppendNode. Each node keeps one value per column; the tree view shows the value of
    /// the first shown column as the node text.
    /// </summary>
    public class TreeList : UserControl, ISupportInitialize
    {
        private readonly TreeView _tree;
        private readonly TextBox _findBox;
        private bool _settingCheck;
        private object _dataSource;
        private ImageList _selectImageList;

        public TreeList()
        {
            _tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            _findBox = new TextBox { Dock = DockStyle.Top, Visible = false };
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(_tree.Nodes);
            NodesIterator = new TreeListNodesIterator(this);
            OptionsView.Changed = ApplyOptions;
            OptionsFind.Changed = ApplyOptions;

            _tree.BeforeExpand += TreeBeforeExpand;
            _tree.BeforeCheck += TreeBeforeCheck;
            _tree.AfterCheck += TreeAfterCheck;
            _tree.MouseUp += TreeMouseUp;
            _tree.KeyDown += (s, e) => OnKeyDown(e);
            // Clicks on the nodes are the tree list's own, in its client coordinates (the find panel lies above the tree).
            _tree.MouseDown += (s, e) => OnMouseDown(ToTreeList(e));
            _tree.MouseClick += (s, e) => OnMouseClick(ToTreeList(e));
            _tree.MouseDoubleClick += (s, e) => OnMouseDoubleClick(ToTreeList(e));
            _findBox.TextChanged += (s, e) => FindNode(_findBox.Text);

            Controls.Add(_tree);
            Controls.Add(_findBox);
        }

        #region Events

        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event BeforeExpandEventHandler BeforeExpand;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
#pragma warning disable CS0067 // asked only while nodes are dragged, which the tree view here does not do
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
#pragma warning restore CS0067

        #endregion

        #region Properties

        public TreeListColumnCollection Columns { get; }

        /// <summary>The top nodes.</summary>
        public TreeListNodes Nodes { get; }

        public TreeListNodesIterator NodesIterator { get; }

        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();

        /// <summary>The nodes here are added with AppendNode; setting a data source removes them.</summary>
        public object DataSource
        {
            get => _dataSource;
            set
            {
                // The value is only stored and the existing nodes cleared; no nodes are built from
                // it, unlike DevExpress TreeList, which creates its nodes from the bound data
                // source.
                _dataSource = value;
                ClearNodes();
            }
        }

        /// <summary>Images for the nodes' state; the tree view shows none.</summary>
        public ImageList StateImageList { get; set; }

        /// <summary>Images of the nodes, picked by their ImageIndex and SelectImageIndex.</summary>
        public ImageList SelectImageList
        {
            get => _selectImageList;
            set
            {
                _selectImageList = value;
                // Only SelectImageList reaches the tree view; StateImageList is kept but never
                // drawn, while DevExpress TreeList shows state images next to the nodes.
                _tree.ImageList = value;
            }
        }

        /// <summary>Indent of each level in pixels.</summary>
        public int TreeLevelWidth
        {
            get => _tree.Indent;
            set => _tree.Indent = value;
        }

        /// <summary>The selected nodes (the tree view selects one).</summary>
        public List<TreeListNode> Selection
        {
            get
            {
                // The list holds at most the tree view's one selected node, even when multiple
                // selection is turned on in OptionsSelection; DevExpress TreeList then returns
                // every selected node.
                var list = new List<TreeListNode>();
                if (_tree.SelectedNode?.Tag is TreeListNode node) list.Add(node);
                return list;
            }
        }

        #endregion

        #region Nodes

        /// <summary>Adds a node with one value per column (an object[]), under the parent or at the top for null.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var values = nodeData as object[] ?? new[] { nodeData };
            var target = parentNode == null ? _tree.Nodes : parentNode.TreeNode.Nodes;
            foreach (var placeholder in target.Cast<TreeNode>().Where(n => n.Tag == null).ToList()) target.Remove(placeholder);
            var treeNode = new TreeNode();
            var node = new TreeListNode(this, treeNode, values);
            treeNode.Text = NodeText(node);
            target.Add(treeNode);
            return node;
        }

        public void ClearNodes()
        {
            _tree.Nodes.Clear();
        }

        /// <summary>All nodes added so far, depth first.</summary>
        internal IEnumerable<TreeListNode> AllNodes()
        {
            var stack = new Stack<TreeNode>(_tree.Nodes.Cast<TreeNode>().Reverse());
            var result = new List<TreeListNode>();
            while (stack.Count > 0)
            {
                var treeNode = stack.Pop();
                if (treeNode.Tag is TreeListNode node) result.Add(node);
                foreach (var child in treeNode.Nodes.Cast<TreeNode>().Reverse()) stack.Push(child);
            }

            return result;
        }

        public List<TreeListNode> GetAllCheckedNodes()
        {
            return AllNodes().Where(n => n.TreeNode.Checked).ToList();
        }

        /// <summary>What lies at a point in the tree list's client coordinates.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var treePoint = _tree.PointToClient(PointToScreen(point));
            return new TreeListHitInfo(_tree.GetNodeAt(treePoint)?.Tag as TreeListNode);
        }

        /// <summary>The tree view sizes its one text column itself.</summary>
        public void BestFitColumns()
        {
        }

        internal void RefreshNodeTexts()
        {
            foreach (var node in AllNodes()) node.TreeNode.Text = NodeText(node);
        }

        private TreeListColumn TextColumn()
        {
            return Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).FirstOrDefault() ?? Columns.FirstOrDefault();
        }

        private string NodeText(TreeListNode node)
        {
            var column = TextColumn();
            return Convert.ToString(column == null ? node.GetValue(0) : node.GetValue(column));
        }

        internal void SetChecked(TreeListNode node, bool value)
        {
            _settingCheck = true;
            try
            {
                node.TreeNode.Checked = value;
            }
            finally
            {
                _settingCheck = false;
            }
        }

        #endregion

        #region Export

        /// <summary>
        /// Writes the nodes (depth first, grouped by level) with the values of the shown columns to an Excel
        /// workbook; DataAware keeps numbers and dates as such.
        /// </summary>
        public void ExportToXlsx(string filePath, XlsxExportOptionsEx options)
        {
            var columns = Columns.Where(c => c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            var nodes = AllNodes().ToList();
            var dataAware = options == null || options.ExportType != ExportType.WYSIWYG;
            TableExport.WriteXlsx(filePath, columns.Select(c => c.FieldName),
                nodes.Select(n => columns.Select(c =>
                {
                    var value = n.GetValue(c);
                    return dataAware ? TableExport.CellValue(value, Convert.ToString(value)) : Convert.ToString(value);
                })),
                nodes.Select(n => n.TreeNode.Level).ToList());
        }

        #endregion

        #region Tree view

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, whereas DevExpress TreeList holds back
        /// layout and updates between the two calls.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        private void ApplyOptions()
        {
            _tree.CheckBoxes = OptionsView.ShowCheckBoxes;
            _tree.ShowLines = OptionsView.ShowHorzLines || OptionsView.ShowVertLines;
            var showFind = OptionsFind.AllowFindPanel && OptionsFind.FindMode == FindMode.Always;
            if (!showFind && OptionsFind.ClearFindOnClose) _findBox.Text = string.Empty;
            _findBox.Visible = showFind;
        }

        private void FindNode(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var found = AllNodes().FirstOrDefault(n => n.TreeNode.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
            if (found == null) return;
            _tree.SelectedNode = found.TreeNode;
            found.TreeNode.EnsureVisible();
        }

        private void TreeBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode node)) return;
            BeforeExpand?.Invoke(this, new BeforeExpandEventArgs(node));
        }

        private void TreeBeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (_settingCheck || !(e.Node.Tag is TreeListNode node)) return;
            var draw = new CustomDrawNodeCheckBoxEventArgs(node);
            CustomDrawNodeCheckBox?.Invoke(this, draw);
            if (draw.Handled)
            {
                e.Cancel = true;
                return;
            }

            BeforeCheckNode?.Invoke(this, new CheckNodeEventArgs(node, node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked));
        }

        private void TreeAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_settingCheck || !OptionsBehavior.AllowRecursiveNodeChecking || !(e.Node.Tag is TreeListNode node)) return;
            foreach (var child in AllNodes().Where(n => IsBelow(n.TreeNode, node.TreeNode))) SetChecked(child, e.Node.Checked);
        }

        private static bool IsBelow(TreeNode candidate, TreeNode ancestor)
        {
            for (var parent = candidate.Parent; parent != null; parent = parent.Parent)
                if (parent == ancestor)
                    return true;
            return false;
        }

        private MouseEventArgs ToTreeList(MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + _tree.Left, e.Y + _tree.Top, e.Delta);
        }

        private void TreeMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var treeNode = _tree.GetNodeAt(e.Location);
            DXPopupMenu menu;
            if (treeNode?.Tag is TreeListNode node)
            {
                _tree.SelectedNode = treeNode;
                menu = new TreeListNodeMenu(node);
            }
            else
            {
                menu = new TreeListColumnMenu();
            }

            PopupMenuShowing?.Invoke(this, new PopupMenuShowingEventArgs(menu));
            menu.ShowPopup(_tree, e.Location);
        }

        #endregion
    }
}
