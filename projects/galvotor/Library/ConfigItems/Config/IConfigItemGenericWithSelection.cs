/*
 * Describes config items whose value is picked from a data source. The untyped form holds the
 * source and the value selector as plain Delegate values.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace galvotor.Library.ConfigItems.Config
{
    public interface IConfigItemGenericWithSelection : IConfigItem, ISortable
    {
        Delegate GetDataSource { get; set; }
        Delegate GetSelectedValue { get; set; }
        Func<SelectionThroughUI> GetSelectedValueThroughUI { get; set; }
        bool HasSelectionLogic { get; }
    }

    public interface IConfigItemGenericWithSelection<TValue, YValue> : IConfigItem<TValue>, IConfigItem, ISortable, IConfigItemGenericWithSelection
    {
        /// <summary>
        /// These members hide the untyped Delegate members, so an implementer must supply both
        /// sets.
        /// </summary>
        Func<IQueryable<YValue>> GetDataSource { get; set; }
        Func<YValue, object> GetSelectedValue { get; set; }
    }
}
