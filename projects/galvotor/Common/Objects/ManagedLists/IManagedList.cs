/*
 * Describe a list of typed items. IManagedList returns its items. Each item is also a code list
 * object and an offline synchronized record, and it redeclares Id as settable.
 */
using System;
using System.Collections.Generic;
using galvotor.Common.Objects.CodeLists;
using galvotor.Library.Orm.Interfaces;

namespace galvotor.Common.Objects.ManagedLists
{
    public interface IManagedList
    {
        Type ItemType { get; }

        bool AllowIsNotMapped { get; }
    
        IEnumerable<IManagedListItem> GetItems();
    }

    public interface IManagedListItem : IOfflineBaseClass, IOfflineBaseSynchronizedTable, ICodeListObject
    {
        new string Id { get; set; }
    }
}
