/*
 * Shows a data-provider hierarchy as a lazily loaded DevExpress tree, where each node holds its
 * TreeNodeModel in a hidden column and carries a sentinel Tag until its children are created.
 * SetModel either clears the tree or merges new model children into nodes that are already loaded,
 * then auto-expands the upper levels. Expanding, checking or auto-expanding a node calls
 * LoadTreeListNodeIfNeeded, which builds that node's children once. Context-menu entries,
 * double-click and Ctrl+C hand the selected model to the DataProviderTreeController. An export
 * mode turns on checkboxes for container, table and view nodes so that checked tables and views
 * can be exported.
 */
namespace galvotor.Library.UI.DataProviders.View
{
    #region Using

    using Controller;
    using Controller.Interfaces;
    using Generics;
    using Library.DataProviders;
    using Model;
    using Properties;
    using Style.ThemeableControls;
    using Style.DevExpressControls.ThemeableControls;
    using Style.Helper;
    using WinForms.Mvc;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Menu;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.Nodes.Operations;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// Implements IDataProviderTreeView on a themeable user control; the controller from
    /// SetController and the model from SetModel must both be set before the menu or double-click
    /// handlers and SetModel run.
    /// </summary>
    public class DataProviderTreeView : ThemeableUserControlBase, IDataProviderTreeView
    {
        #region Members

        /// <summary>
        /// Sentinel stored in TreeListNode.Tag, compared by reference, marking a node whose
        /// children have not been appended yet; LoadTreeListNodeIfNeeded replaces it with null once
        /// they are.
        /// </summary>
        private readonly object tagLoadIfNeededFlag = new object();

        // Basic
        private DataProviderTreeController controller;

        /// <summary>
        /// Current tree model; SetModel compares it by reference to decide whether the existing
        /// nodes can be kept.
        /// </summary>
        private DataProviderTreeModel model;

        /// <summary>
        /// Supplies the double-click and mouse-down events for the tree list.
        /// </summary>
        private DoubleClickFilter doubleClickFilter;

        /// <summary>
        /// Export mode flag: false hides every checkbox and offers an "activate export mode" menu
        /// item; OnOpenCheckBoxes sets it to true, and nothing here sets it back.
        /// </summary>
        private bool checkRestriction = false;

        /// <summary>
        /// Backing field for AllowQueryRequest; false by default, so tables and views get no query
        /// menu item until a caller enables it.
        /// </summary>
        private bool allowQueryRequest = false;

        #endregion

        #region Constructor and general view methods

        /// <summary>
        /// InitializeComponent has to run first because InitializeView and the indent setting use
        /// treelistContainer and iconsImageList, which it creates.
        /// </summary>
        public DataProviderTreeView()
        {
            this.InitializeComponent();
            this.InitializeView();
            this.treelistContainer.TreeList.TreeLevelWidth = 16;
        }

        /// <summary>
        /// Only gates the query item in the context menu for table and view nodes; double-clicking
        /// a table or view raises the query either way.
        /// </summary>
        public bool AllowQueryRequest
        {
            get
            {
                return this.allowQueryRequest;
            }

            set
            {
                this.allowQueryRequest = value;
            }
        }

        /// <summary>
        /// Hides the base SetController and casts to DataProviderTreeController, so any other
        /// controller type throws an InvalidCastException here.
        /// </summary>
        new public void SetController(IController controller)
        {
            this.controller = (DataProviderTreeController)controller;
        }

        /// <summary>
        /// With the same model instance and force false the loaded nodes are kept and
        /// CreateInitialNodes only merges in children the model has gained; a different instance or
        /// force true rebuilds the tree from the root.
        /// </summary>
        public void SetModel(DataProviderTreeModel model, bool force = false)
        {
            var oldModel = this.model;
            this.model = model;
            // The non-short-circuit '|' evaluates both operands, which makes no difference here
            // because neither has side effects.
            if (model != oldModel | force)
            {
                this.treelistContainer.TreeList.ClearNodes();
            }

            this.CreateInitialNodes();
        }

        #endregion

        #region Methods for events for the view

        /// <summary>
        /// After a clear only the root node is added, and it still carries the sentinel, so
        /// ExpandPath does nothing for it and AutoExpandLevel does the loading; on a kept tree
        /// ExpandPath adds any new children first.
        /// </summary>
        private void CreateInitialNodes()
        {
            if (this.treelistContainer.TreeList.Nodes.Count == 0)
            {
                this.AddSingleNode(this.model.RootDataProviderModel, null);
            }

            // Assumes the first root node belongs to model.RootDataProviderModel, which holds
            // because the tree only ever has the one root added above.
            this.ExpandPath(this.treelistContainer.TreeList.Nodes.FirstNode, this.model.RootDataProviderModel);
            this.AutoExpandLevel(this.treelistContainer.TreeList.Nodes.FirstNode, new[] { typeof(RootDataProviderModel), typeof(DataProviderModel) });
        }

        /// <summary>
        /// Walks the model and the tree side by side, matching child nodes by Equals on their
        /// stored model. Unloaded nodes are skipped because they will load every current child when
        /// expanded. A missing child is appended unloaded, while a matching child is descended
        /// into, so new data reaches any depth of an already opened tree.
        /// </summary>
        private void ExpandPath(TreeListNode node, TreeNodeModel treeNodeModel)
        {
            if (node.Tag != this.tagLoadIfNeededFlag)
            {
                foreach (var childModel in treeNodeModel.Children)
                {
                    var nextNode = node.Nodes.Where(x => ((TreeNodeModel)x.GetValue(nameof(TreeNodeModel))).Equals(childModel)).FirstOrDefault();
                    if (nextNode == null)
                    {
                        nextNode = this.AddSingleNode(childModel, node);
                    }
                    else
                    {
                        this.ExpandPath(nextNode, childModel);
                    }
                }
            }
        }

        /// <summary>
        /// Expands a node when it is the root, has no siblings, or its model's exact runtime type
        /// is in expandClasses (subclasses do not match), loading its children first and recursing
        /// into them. Example: root → one provider → three databases: root expands (no parent), the
        /// provider expands (listed type), and the databases stay closed because they have siblings
        /// and are not listed.
        /// </summary>
        private void AutoExpandLevel(TreeListNode node, Type[] expandClasses)
        {
            var nodeValueClass = node.GetValue(nameof(TreeNodeModel)).GetType();

            if ((node.ParentNode == null) ||
                (node.ParentNode.Nodes.Count == 1) ||
                (expandClasses.Any(t => t == nodeValueClass)))
            {
                this.LoadTreeListNodeIfNeeded(node);
                foreach (TreeListNode subNode in node.Nodes)
                {
                    this.AutoExpandLevel(subNode, expandClasses);
                }

                node.Expand();
            }
        }

        /// <summary>
        /// The values array must follow the column order from InitializeView: display text first,
        /// then the model in the hidden column read by GetValue(nameof(TreeNodeModel)). HasChildren
        /// is set to true so an expand button shows before any children exist, and the sentinel Tag
        /// defers loading them.
        /// </summary>
        private TreeListNode AddSingleNode(TreeNodeModel element, TreeListNode parentNode)
        {
            var node = this.treelistContainer.TreeList.AppendNode(new object[] { element.DisplayName, element }, parentNode);
            node.HasChildren = true;
            node.Tag = this.tagLoadIfNeededFlag;
            node.ImageIndex = this.GetImageIndex(element);
            node.SelectImageIndex = node.ImageIndex;
            return node;
        }

        /// <summary>
        /// The first type test that matches decides the icon, and 'is' also matches subclasses, so
        /// the order of these tests matters for derived model types. IndexOfKey returns -1 for a
        /// key not in the list, and an unmatched type falls back to index 0, which
        /// InitializeComponent names with the data-provider icon key.
        /// </summary>
        private int GetImageIndex(TreeNodeModel element)
        {
            if (element is RootDataProviderModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.DataproviderIconName);
            }

            if (element is DataProviderModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.DataproviderIconName);
            }

            if (element is RootDatabaseModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.DatabaseIconName);
            }

            if (element is DatabaseModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.DatabaseIconName);
            }

            if (element is RootSchemaModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.SchemaIconName);
            }

            if (element is SchemaModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.SchemaIconName);
            }

            if (element is TableOrViewModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.TableIconName);
            }

            if (element is RootTableModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.TableIconName);
            }

            if (element is RootViewModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.ViewIconName);
            }

            if (element is ColumnModel)
            {
                return this.iconsImageList.Images.IndexOfKey(StyleSettings.Default.ColumnIconName);
            }

            return 0;
        }

        /// <summary>
        /// Creates a node's children once: the sentinel check keeps repeated calls from
        /// BeforeExpand, CheckNode and AutoExpandLevel from appending them again. Children are
        /// sorted by DisplayName, and each one is added unloaded. A node without a TreeNodeModel
        /// still counts as loaded and stays childless.
        /// </summary>
        private void LoadTreeListNodeIfNeeded(TreeListNode node)
        {
            TreeNodeModel element;

            if (node.Tag == this.tagLoadIfNeededFlag)
            {
                // This is a valid candidate for node loading
                element = node.GetValue(nameof(TreeNodeModel)) as TreeNodeModel;
                // Cleared before appending so a node whose model has no children loses its expand
                // button; nodes appended below it show it again.
                node.HasChildren = false;

                if (element != null)
                {
                    foreach (var x in element.Children.OrderBy(x => x.DisplayName))
                    {
                        this.AddSingleNode(x, node);
                    }
                }

                // Tag null is what marks a node as loaded here and in
                // Handle_TreeList_BeforeExpand.
                node.Tag = null;
            }
        }

        #endregion

        #region TreeList handling

        /// <summary>
        /// Runs once from the constructor. It sets the tree to unbound mode with one visible
        /// DisplayName column and a hidden column holding the model, subscribes the expand, drag,
        /// mouse, menu, check, draw and key handlers, and configures filtering, the find panel and
        /// the selection colors.
        /// </summary>
        private void InitializeView()
        {
            // Common view properties
            this.treelistContainer.TreeList.DataSource = null;
            this.treelistContainer.TreeList.StateImageList = this.iconsImageList;
            this.treelistContainer.TreeList.SelectImageList = this.iconsImageList;

            var descriptionColumn = this.treelistContainer.TreeList.Columns.Add();
            // Resolves the property name from the lambda, so the column reads DisplayName, the
            // first entry of each values array in AddSingleNode.
            descriptionColumn.FieldName = ReflectionHelper.PropertyNameFromLambdaExpr<TreeNodeModel, string>(x => x.DisplayName);
            descriptionColumn.VisibleIndex = 0;

            var sourceColumn = this.treelistContainer.TreeList.Columns.Add();
            // This field name is the key that every GetValue(nameof(TreeNodeModel)) call in this
            // class uses to read back a node's model.
            sourceColumn.FieldName = nameof(TreeNodeModel);
            sourceColumn.Visible = false;

            // Event handlers
            this.treelistContainer.TreeList.BeforeExpand += this.Handle_TreeList_BeforeExpand;

            // Drag and drop
            this.treelistContainer.TreeList.CalcNodeDragImageIndex += this.Handle_TreeList_CalcNodeDragImageIndex;
            // Drag events are taken from the container; each handler below refuses the drop.
            this.treelistContainer.DragDrop += this.Handle_TreeList_DragDrop;
            this.treelistContainer.DragEnter += this.Handle_TreeList_DragEnter;
            this.treelistContainer.DragOver += this.Handle_TreeList_DragOver;
            this.treelistContainer.DragLeave += this.Handle_TreeList_DragLeave;

            // The double-click and mouse-down events come through this filter rather than directly
            // from the tree list.
            this.doubleClickFilter = new DoubleClickFilter(this.treelistContainer.TreeList);
            this.doubleClickFilter.MouseDoubleClick += this.Handle_TreeList_DoubleClick;

            this.doubleClickFilter.MouseDown += this.Handle_TreeList_MouseDown;

            this.treelistContainer.TreeList.PopupMenuShowing += this.Handle_TreeList_PopupMenuShowing;

            // Gives the state image list an empty ImageList, so no state images are drawn.
            this.treelistContainer.TreeList.StateImageList = new ImageList();

            //// TreeList options
            this.treelistContainer.TreeList.OptionsBehavior.Editable = false;
            this.treelistContainer.TreeList.OptionsBehavior.AllowRecursiveNodeChecking = false;
            this.treelistContainer.TreeList.OptionsView.ShowHorzLines = false;
            this.treelistContainer.TreeList.OptionsView.ShowVertLines = false;
            this.treelistContainer.TreeList.OptionsView.ShowIndicator = false;
            // Checkboxes are enabled for every node, but Handle_TreeList_CustomDrawNodeCheckBox
            // decides which ones are actually drawn.
            this.treelistContainer.TreeList.OptionsView.ShowCheckBoxes = true;

            //// Find
            this.treelistContainer.TreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.treelistContainer.TreeList.OptionsFilter.ExpandNodesOnFiltering = true;
            this.treelistContainer.TreeList.OptionsFilter.ShowAllValuesInCheckedFilterPopup = true;
            this.treelistContainer.TreeList.OptionsFind.AllowFindPanel = true;
            this.treelistContainer.TreeList.OptionsFind.AllowIncrementalSearch = true;
            this.treelistContainer.TreeList.OptionsFind.ClearFindOnClose = true;
            this.treelistContainer.TreeList.OptionsFind.FindMode = DevExpress.XtraTreeList.FindMode.Always;
            this.treelistContainer.TreeList.OptionsFind.ShowCloseButton = true;
            this.treelistContainer.TreeList.OptionsFind.ShowClearButton = true;
            this.treelistContainer.TreeList.OptionsFind.ShowFindButton = true;

            this.treelistContainer.TreeList.BeforeCheckNode += this.Handle_TreeList_BeforeCheckNode;
            this.treelistContainer.TreeList.CustomDrawNodeCheckBox += this.Handle_TreeList_CustomDrawNodeCheckBox;

            this.treelistContainer.TreeList.KeyDown += this.Handle_TreeList_KeyDown;

            // Coloring
            this.treelistContainer.TreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treelistContainer.TreeList.OptionsSelection.EnableAppearanceFocusedRow = true;
            this.treelistContainer.TreeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.treelistContainer.TreeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.treelistContainer.TreeList.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treelistContainer.TreeList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Calls OnKeyDown first so this control's own KeyDown subscribers see every key. Ctrl+C on
        /// a column or table node copies its TechnicalName. Whenever a node is selected, Handled is
        /// set even for other node types, so Ctrl+C there copies nothing.
        /// </summary>
        private void Handle_TreeList_KeyDown(object sender, KeyEventArgs e)
        {
            this.OnKeyDown(e);
            if (e.Control && e.KeyCode == Keys.C)
            {
                TreeListNode node = this.treelistContainer.TreeList.Selection.FirstOrDefault();
                if (node != null)
                {
                    TreeNodeModel element = node.GetValue(nameof(TreeNodeModel)) as TreeNodeModel;

                    if (element is ColumnModel)
                    {
                        Clipboard.SetText(((ColumnModel)element).DataProviderObject.TechnicalName);
                    }

                    if (element is TableModel)
                    {
                        Clipboard.SetText(((TableModel)element).DataProviderObject.TechnicalName);
                    }

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// e.State is the state the node is about to get; CheckNode passes it on to the node's
        /// descendants.
        /// </summary>
        private void Handle_TreeList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            this.CheckNode(e.Node, e.State);
        }

        /// <summary>
        /// Pushes a check state down from container levels (database, schema and the root table,
        /// view and schema groups), loading children on demand so unopened levels get checked too.
        /// The recursion only continues through these container types, so table and view nodes take
        /// the state but their columns are never visited.
        /// </summary>
        private void CheckNode(TreeListNode node, CheckState state)
        {
            // Only check table level and below
            if (node != null)
            {
                TreeNodeModel element = node.GetValue(nameof(TreeNodeModel)) as TreeNodeModel;

                if (element != null)
                {
                    if ((element is SchemaModel)
                        || (element is DatabaseModel)
                        || (element is RootTableModel)
                        || (element is RootViewModel)
                        || (element is RootSchemaModel))
                    {
                        // Load the children if needed
                        this.LoadTreeListNodeIfNeeded(node);
                        foreach (TreeListNode childNode in node.Nodes)
                        {
                            childNode.CheckState = state;
                            this.CheckNode(childNode, state);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Setting Handled skips the default checkbox drawing, so checkboxes only appear in export
        /// mode and only for tables, views and the container types; every other node, and all nodes
        /// outside export mode, shows none.
        /// </summary>
        private void Handle_TreeList_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            if (this.checkRestriction && e.Node != null)
            {
                TreeNodeModel element = e.Node.GetValue(nameof(TreeNodeModel)) as TreeNodeModel;

                if (element != null)
                {
                    if ((element is TableOrViewModel)
                        || (element is SchemaModel)
                        || (element is DatabaseModel)
                        || (element is RootTableModel)
                        || (element is RootViewModel)
                        || (element is RootSchemaModel))
                    {
                        return;
                    }
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Starts at currentElement itself and compares exact runtime types, climbing through
        /// Parent. The loop stops at the element whose Parent is null without testing it. Returns
        /// null when nothing matches.
        /// </summary>
        private TreeNodeModel ParentOfType(TreeNodeModel currentElement, Type parentType)
        {
            for (var parent = currentElement; parent.Parent != null; parent = parent.Parent)
            {
                if (parent.GetType() == parentType)
                {
                    return parent;
                }
            }

            return null;
        }

        /// <summary>
        /// Node menus offer a query for a table or view (when AllowQueryRequest is set), a query
        /// and, in export mode, a remove entry for a provider with an Id, and otherwise a query for
        /// the enclosing provider, except on the root. The column-header menu offers "add data
        /// source" in export mode. All menus then get "activate export mode" or, when nodes are
        /// checked, an export entry.
        /// </summary>
        private void Handle_TreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu is TreeListNodeMenu)
            {
                var node = ((TreeListNodeMenu)e.Menu).Node;
                var element = node.GetValue(nameof(TreeNodeModel)) as TreeNodeModel;

                if (element != null)
                {
                    //// Did somebody right click on a table or view?
                    if (element is TableOrViewModel && this.AllowQueryRequest)
                    {
                        // Add submenu
                        e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().TreeListPopupMenuQuery, (s, ea) =>
                        {
                            // element is captured by the lambda, so the query uses the node that
                            // was right-clicked even if the selection changes before the item is
                            // clicked.
                            this.controller.RaiseQueryForTableOrView(element as TableOrViewModel);
                        }));
                    }
                    else
                    {
                        // A provider without an Id falls through to the enclosing-provider branch
                        // instead; a TableOrViewModel also reaches that branch when
                        // AllowQueryRequest is false.
                        if (element is DataProviderModel && ((DataProviderModel)element).Id.HasValue)
                        {
                            if (this.checkRestriction)
                            {
                                // Add submenu
                                e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().RemoveDataSource, (s, ea) =>
                                {
                                    this.controller.RemoveDataProvider(element as DataProviderModel);
                                }));
                            }
                            e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().TreeListPopupMenuQuery, (s, ea) =>
                            {
                                this.controller.RaiseQueryForProvider(element as DataProviderModel);
                            }));
                        }
                        else if (!(element is RootDataProviderModel))
                        {
                            // Resolved when the menu opens, not when the item is clicked.
                            var parentDataProvider = this.ParentOfType(element, typeof(DataProviderModel)) as DataProviderModel;

                            // Add submenu
                            e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().TreeListPopupMenuQuery, (s, ea) =>
                            {
                                this.controller.RaiseQueryForProvider(parentDataProvider);
                            }));
                        }
                    }
                }
            }
            else if (e.Menu is TreeListColumnMenu && this.checkRestriction)
            {
                //// Add submenu
                e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().AddDataSource, this.OnPopupMenuAddDataSource));
            }

            // Before export mode the only way to enter it is this menu item, which leads to
            // OnOpenCheckBoxes.
            if (!this.checkRestriction)
            {
                e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().ActivateExportMode, this.OnOpenCheckBoxes));
            }

            // GetAllCheckedNodes may include container nodes, but the export only passes on the
            // table and view nodes among them.
            if (this.treelistContainer.TreeList.GetAllCheckedNodes().Any() && this.checkRestriction)
            {
                e.Menu.Items.Add(new DXMenuItem(this.Language<LanguageItems>().ExportSelectedTablesAndViews, this.OnPopupMenuExportSelectedTablesAndViews));
            }
        }

        /// <summary>
        /// Reads the model of the node under the mouse as a DataProviderObjectModel; nodes of any
        /// other model type give null and are ignored.
        /// </summary>
        private void Handle_TreeList_MouseDown(object sender, MouseEventArgs e)
        {
            var treeObject = this.treelistContainer.TreeList.CalcHitInfo(e.Location).Node?.GetValue(nameof(TreeNodeModel)) as DataProviderObjectModel;

            if (treeObject != null)
            {
                var dataObject = new DataObject(typeof(IDataProviderObject).FullName, treeObject.DataProviderObject);
            }
        }

        /// <summary>
        /// Only table and view nodes react; a double-click on blank space or on any other node type
        /// does nothing.
        /// </summary>
        private void Handle_TreeList_DoubleClick(object sender, MouseEventArgs e)
        {
            var treeObject = this.treelistContainer.TreeList.CalcHitInfo(e.Location).Node?.GetValue(nameof(TreeNodeModel)) as TableOrViewModel;

            if (treeObject != null)
            {
                this.controller.RaiseQueryForTableOrView(treeObject);
            }
        }

        private void Handle_TreeList_DragDrop(object sender, DragEventArgs e)
        {
            // Allow no dragging for once (show no insert mark)
            e.Effect = DragDropEffects.None;
        }

        private void Handle_TreeList_DragEnter(object sender, DragEventArgs e)
        {
            // Allow no dragging for once (show no insert mark)
            e.Effect = DragDropEffects.None;
        }

        private void Handle_TreeList_DragOver(object sender, DragEventArgs e)
        {
            // Allow no dragging for once (show no insert mark)
            e.Effect = DragDropEffects.None;
        }

        private void Handle_TreeList_DragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// -1 leaves no drag image for a dragged row.
        /// </summary>
        private void Handle_TreeList_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            // Hide the image when dragging rows
            e.ImageIndex = -1;
        }

        private void Handle_TreeList_BeforeDragNode(object sender, DevExpress.XtraTreeList.BeforeDragNodeEventArgs e)
        {
            // Allow no dragging for once (show no insert mark)
            e.CanDrag = false;
        }

        /// <summary>
        /// Tag is only ever the sentinel or null, so a non-null Tag means the children still have
        /// to be created. The wait cursor is restored in finally even if loading throws. Columns
        /// are refit after every expand, including ones that need no load, to fit the newly visible
        /// text.
        /// </summary>
        private void Handle_TreeList_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                // Load if needed
                var oldCursor = Cursor.Current;
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    this.LoadTreeListNodeIfNeeded(e.Node);
                }
                finally
                {
                    Cursor.Current = oldCursor;
                }
            }

            this.treelistContainer.TreeList.BestFitColumns();
        }

        private void OnPopupMenuAddDataSource(object sender, EventArgs e)
        {
            this.controller.AddDataSourceFromDialog();
        }

        /// <summary>
        /// Refreshing the container redraws the nodes so Handle_TreeList_CustomDrawNodeCheckBox now
        /// paints checkboxes for eligible nodes.
        /// </summary>
        private void OnOpenCheckBoxes(object sender, EventArgs e)
        {
            this.checkRestriction = true;
            this.treelistContainer.Refresh();
        }

        /// <summary>
        /// Collects the checked TableOrViewModel nodes in tree order and skips checked containers
        /// and columns; with no such nodes the controller gets an empty list.
        /// </summary>
        private void OnPopupMenuExportSelectedTablesAndViews(object sender, EventArgs e)
        {
            var selectedTablesAndViews = new List<TableOrViewModel>();
            foreach (TreeListNode checkedNode in this.treelistContainer.TreeList.GetAllCheckedNodes())
            {
                var tableOrView = checkedNode.GetValue(nameof(TreeNodeModel)) as TableOrViewModel;
                if (tableOrView != null)
                {
                    selectedTablesAndViews.Add(tableOrView);
                }
            }

            this.controller.ExportPackagesToFolder(selectedTablesAndViews);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns iconsImageList, which was created with this container, so Dispose releases it
        /// together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Style.DevExpressControls.ThemeableControls.TreelistContainer treelistContainer;

        /// <summary>
        /// Icon list for the tree, indexed through the keys set in InitializeComponent.
        /// </summary>
        private ImageList iconsImageList;

        /// <summary>
        /// Disposes designer-created components only when called from Dispose() rather than from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree container and the icon list, then assigns the icon keys by index.
        /// GetImageIndex looks icons up by these keys, so the index order has to match the images
        /// stored in the resource stream.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataProviderTreeView));
            this.treelistContainer = new Style.DevExpressControls.ThemeableControls.TreelistContainer();
            this.iconsImageList = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // treelistContainer
            // 
            this.treelistContainer.Dock = DockStyle.Fill;
            this.treelistContainer.Font = new System.Drawing.Font(Control.DefaultFont.FontFamily, 10F);
            this.treelistContainer.ForeColor = System.Drawing.Color.Black;
            this.treelistContainer.Location = new System.Drawing.Point(0, 0);
            this.treelistContainer.Margin = new Padding(5);
            this.treelistContainer.Name = nameof(treelistContainer);
            this.treelistContainer.Size = new System.Drawing.Size(715, 970);
            this.treelistContainer.TabIndex = 0;
            // 
            // iconsImageList
            // 
            this.iconsImageList.ImageStream = (ImageListStreamer)resources.GetObject("iconsImageList.ImageStream");
            this.iconsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.iconsImageList.Images.SetKeyName(0, StyleSettings.Default.DataproviderIconName);
            this.iconsImageList.Images.SetKeyName(1, StyleSettings.Default.DatabaseIconName);
            this.iconsImageList.Images.SetKeyName(2, StyleSettings.Default.TableIconName);
            this.iconsImageList.Images.SetKeyName(3, StyleSettings.Default.ColumnIconName);
            this.iconsImageList.Images.SetKeyName(4, StyleSettings.Default.SchemaIconName);
            this.iconsImageList.Images.SetKeyName(5, StyleSettings.Default.ViewIconName);
            // 
            // DataProviderTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 28F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treelistContainer);
            this.Font = new System.Drawing.Font(Control.DefaultFont.FontFamily, 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding(5);
            this.Name = nameof(DataProviderTreeView);
            this.Size = new System.Drawing.Size(715, 970);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
