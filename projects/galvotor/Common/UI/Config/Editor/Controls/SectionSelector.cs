/*
 * Shows configuration sections as a tree that stays fully expanded, listing either every root
 * section of the configuration or only RootSection and its descendants. Each node's Tag holds its
 * ISection, and SelectedSection reads and writes the selection through those tags. Setting
 * Configuration or RootSection rebuilds the tree and selects its first top-level node, and each
 * tree selection is raised as SelectionChanged. Calls from other threads are marshalled to the
 * tree's thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.UI.Style.ThemeableControls;

namespace galvotor.Common.UI.Config.Editor.Controls
{
    public class SectionSelector : ThemeableUserControlBase
    {
        private IConfiguration configuration;
        private ISection rootSection;
        private System.ComponentModel.IContainer components;

        public SectionSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised from the tree's AfterSelect, so selections set in code raise it as well as user
        /// clicks.
        /// </summary>
        public event EventHandler SelectionChanged;

        public IConfiguration Configuration
        {
            get { return this.configuration; }
            set { SetConfiguration(value); }
        }

        /// <summary>
        /// Invoke runs the lookup on the tree's thread and returns its value; no selection, or a
        /// node whose Tag is not an ISection, gives null.
        /// </summary>
        private ISection GetSelectedSection()
        {
            if (this.treeView.InvokeRequired)
            {
                return (ISection)this.treeView.Invoke(new Func<ISection>(() => GetSelectedSection()));
            }

            if (this.treeView.SelectedNode != null)
            {
                return this.treeView.SelectedNode.Tag as ISection;
            }

            return null;
        }

        public ISection SelectedSection
        {
            get { return GetSelectedSection(); }
            set { SetSelectedSection(value); }
        }

        /// <summary>
        /// Setting rebuilds the tree; null lists all root sections of the configuration.
        /// </summary>
        public ISection RootSection
        {
            get { return this.rootSection; }
            set
            {
                this.rootSection = value;
                InitTreeView();
            }
        }

        private void SetConfiguration(IConfiguration value)
        {
            if (this.treeView.InvokeRequired)
            {
                this.treeView.Invoke(new MethodInvoker(() => SetConfiguration(value)));
                return;
            }

            this.configuration = value;
            InitTreeView();
        }

        /// <summary>
        /// Every return path ends the update begun here, and the nodes are cleared first, so a null
        /// configuration or a null section list leaves an empty tree. The default node is selected
        /// only after EndUpdate, once the tree is complete.
        /// </summary>
        private void InitTreeView()
        {
            if (this.treeView.InvokeRequired)
            {
                this.treeView.Invoke(new MethodInvoker(() => InitTreeView()));
                return;
            }

            this.treeView.BeginUpdate();
            this.treeView.Nodes.Clear();

            if (this.configuration == null)
            {
                this.treeView.EndUpdate();
                return;
            }

            var sections = GetChildSections();
            if (sections == null)
            {
                this.treeView.EndUpdate();
                return;
            }

            foreach (var s in sections)
            {
                AddNodeToTreeView(s, null);
            }

            this.treeView.ExpandAll();
            this.treeView.EndUpdate();

            SetDefaultSelectedNode();
        }

        /// <summary>
        /// Returns whatever GetRootSections gives when there is no root section; InitTreeView
        /// checks that result for null.
        /// </summary>
        private IEnumerable<ISection> GetChildSections()
        {
            IEnumerable<ISection> sections;

            if (this.rootSection == null)
            {
                sections = this.configuration.GetRootSections();
            }
            else
            {
                sections = new[] { this.rootSection };
            }

            return sections;
        }

        /// <summary>
        /// Adds the node before recursing depth first, so each child attaches to a parent that
        /// already exists; a null child list counts as none. Captions use the control's selected
        /// language.
        /// </summary>
        private void AddNodeToTreeView(ISection section, TreeNode parent)
        {
            var node = new TreeNode(section.Caption.GetString(SelectedLanguage)) { Tag = section };
            if (parent == null)
            {
                this.treeView.Nodes.Add(node);
            }
            else
            {
                parent.Nodes.Add(node);
            }

            var childSessions = this.configuration.GetChildSections(section);
            if (childSessions != null)
            {
                foreach (var child in childSessions)
                {
                    AddNodeToTreeView(child, node);
                }
            }
        }

        private void SetDefaultSelectedNode()
        {
            if (this.treeView.Nodes.Count > 0)
            {
                SetSelectedNode(this.treeView.Nodes[0]);
            }
        }

        private void SetSelectedNode(TreeNode node)
        {
            this.treeView.SelectedNode = node;
        }
        /// <summary>
        /// Returns early when the section is already selected, so the tree is not touched. A
        /// section not found in the tree, including null, clears the selection.
        /// </summary>
        private void SetSelectedSection(ISection section)
        {
            if (section == GetSelectedSection())
            {
                return;
            }

            var node = GetNode(this.treeView.Nodes, section);
            SetSelectedNode(node);
        }


        /// <summary>
        /// Depth-first search that compares Tag by reference; the first match in tree order wins,
        /// and null means no node holds the object.
        /// </summary>
        private TreeNode GetNode(TreeNodeCollection nodes, object obj)
        {
            if (nodes == null)
            {
                return null;
            }

            foreach (TreeNode node in nodes)
            {
                if (node.Tag == obj)
                {
                    return node;
                }

                var result = GetNode(node.Nodes, obj);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        private void OnSelectionChanged()
        {
            this.SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void TreeViewOnAfterSelect(object sender, TreeViewEventArgs e)
        {
            OnSelectionChanged();
        }

        /// <summary>
        /// Cancelling every collapse, together with ExpandAll and the hidden plus/minus signs,
        /// keeps the tree fully expanded.
        /// </summary>
        private void TreeViewOnBeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// With HideSelection off, the selected section stays highlighted when the tree loses
        /// focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Margin = new Padding(3, 4, 3, 4);
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = false;
            this.treeView.ShowPlusMinus = false;
            this.treeView.ShowRootLines = false;
            this.treeView.Size = new System.Drawing.Size(324, 549);
            this.treeView.TabIndex = 0;
            this.treeView.BeforeCollapse += new TreeViewCancelEventHandler(TreeViewOnBeforeCollapse);
            this.treeView.AfterSelect += new TreeViewEventHandler(TreeViewOnAfterSelect);
            // 
            // ConfigurationViewSelectorControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.ForeColor = System.Drawing.Color.Black;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ConfigurationViewSelectorControl";
            this.Size = new System.Drawing.Size(325, 551);
            this.ResumeLayout(false);
        }

        private TreeView treeView;
    }
}
