/*
 * Keeps a section's parent link and that parent's ChildSections in step. The constructor and the
 * Parent setter both go through AttachToParent, which first removes the section from its old
 * parent's children and then adds it to the new parent's. Passing null only detaches the section.
 * Caption and Id are fixed when the section is built; afterwards only SortOrder and Parent can
 * change.
 */
using System.Collections.Generic;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    public class Section : ISection
    {
        private ILocalizedString localizedCaption;
        private int sortOrder;
        private ISection parent;
        private ICollection<ISection> childSections;
        private string id;

        public Section(ILocalizedString caption, string id, int sortOrder) : this(caption, null, id, sortOrder)
        {
        }

        public Section(ILocalizedString caption, ISection parent, string id, int sortOrder)
        {
            this.localizedCaption = caption;
            this.sortOrder = sortOrder;
            this.childSections = new List<ISection>();
            this.id = id;
            this.AttachToParent(parent);
        }
        
        public string Id { get { return this.id; } }

        public int SortOrder
        {
            get { return sortOrder; }
            set { this.sortOrder = value; }
        }

        public ILocalizedString Caption
        {
            get { return localizedCaption; }
        }

        public ISection Parent
        {
            get { return parent; }
            set { AttachToParent(value); }
        }
        
        public ICollection<ISection> ChildSections
        {
            get { return this.childSections; }
        }
        
        private void AttachToParent(ISection newParent)
        {
            // Detaching first keeps a moved section in only one ChildSections. Setting the same
            // parent again removes the section and re-adds it, which puts it last in a list-backed
            // parent.
            DetachFromParent();

            this.parent = newParent;

            if (newParent != null)
            {
                newParent.ChildSections.Add(this);
            }
        }

        private void DetachFromParent()
        {
            if (this.parent != null)
            {
                this.parent.ChildSections.Remove(this);
            }
        }
    }
}
