/*
 * Describes a node in a tree of sortable sections with captions, where Parent is the only settable
 * link.
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    public interface ISection : ISortable
    {
        ILocalizedString Caption { get; }

        ISection Parent { get; set; }

        ICollection<ISection> ChildSections { get; }        

        string Id { get; }
    }
}
