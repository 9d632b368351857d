namespace galvotor.Library.UI.DataProviders.Model
{
    #region Using

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// A node of the data-provider tree: its display name, its parent and its children. The
    /// children of a node that reads them from a data provider are created on the first read and
    /// then kept, so a tree built once compares equal node by node.
    /// </summary>
    public abstract class TreeNodeModel
    {
        private List<TreeNodeModel> children;

        public string DisplayName { get; set; }

        /// <summary>
        /// Null for the top node of the tree.
        /// </summary>
        public TreeNodeModel Parent { get; private set; }

        public IEnumerable<TreeNodeModel> Children => this.ChildList;

        /// <summary>
        /// The language of the tree's texts, which the top node holds.
        /// </summary>
        public virtual string LanguageCode => this.Parent?.LanguageCode;

        private List<TreeNodeModel> ChildList
        {
            get
            {
                if (this.children == null)
                {
                    this.children = new List<TreeNodeModel>();
                    foreach (var child in this.CreateChildren())
                    {
                        child.Parent = this;
                        this.children.Add(child);
                    }
                }

                return this.children;
            }
        }

        public void AddChild(TreeNodeModel child)
        {
            child.Parent = this;
            this.ChildList.Add(child);
        }

        public void RemoveChild(TreeNodeModel child)
        {
            if (this.ChildList.Remove(child))
            {
                child.Parent = null;
            }
        }

        /// <summary>
        /// The children read from the data provider; nodes filled through AddChild have none.
        /// </summary>
        protected virtual IEnumerable<TreeNodeModel> CreateChildren()
        {
            return Enumerable.Empty<TreeNodeModel>();
        }
    }
}
