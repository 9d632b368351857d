/*
 * Describes a config item that offers a list of localized labels, each paired with a
 * language-independent value.
 */
using System.Collections.Generic;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItemList : IConfigItem, ISortable
    {
        IList<ILocalizedListItem> ListItems { get; set; }
    }
}
