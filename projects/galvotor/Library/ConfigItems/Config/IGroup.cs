/*
 * Describes a sortable group with a caption, placed in a section and tied to a container, whose
 * children are untyped objects.
 */
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IGroup : ISortable
    {
        ILocalizedString Caption { get; set; }
        ISection Section { get; set; }

        IConfigItemContainer ConfigItemContainer { get; set; }

        List<object> Children { get; set; }
    }
}
