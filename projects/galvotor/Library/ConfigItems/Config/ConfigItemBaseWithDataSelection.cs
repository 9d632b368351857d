/*
 * Adds selection sources to a typed config item. It can hold a query of candidate YValue records
 * together with a function that turns a chosen record into an object, or a single function for
 * UI-driven selection. The untyped interface members expose the same delegates as plain Delegate.
 */
using System;
using System.Linq;

namespace galvotor.Library.ConfigItems.Config
{
    public class ConfigItemBaseWithDataSelection<TValue, YValue> : ConfigItemBase<TValue>, IConfigItemGenericWithSelection<TValue, YValue>
    {
        public Func<IQueryable<YValue>> GetDataSource { get; set; }
        public Func<YValue, object> GetSelectedValue { get; set; }
        public Func<SelectionThroughUI> GetSelectedValueThroughUI { get; set; }

        /// <summary>
        /// Setting through the interface casts, so a delegate with any other signature throws
        /// InvalidCastException.
        /// </summary>
        Delegate IConfigItemGenericWithSelection.GetDataSource
        {
            get { return GetDataSource; }
            set { GetDataSource = (Func<IQueryable<YValue>>)value; }
        }

        Delegate IConfigItemGenericWithSelection.GetSelectedValue
        {
            get { return GetSelectedValue; }
            set { GetSelectedValue = (Func<YValue, object>)value; }
        }

        public bool HasSelectionLogic
        {
            get
            {
                // A UI selector alone is enough; otherwise both the data source and the mapping
                // must be set, so setting only GetDataSource gives false.
                if (GetSelectedValueThroughUI != null)
                {
                    return true;
                }
                else if (GetDataSource != null && GetSelectedValue != null)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
