/*
 * Holds one entity filter in two text forms, DevExpressFormat and DynamicLinqFormat, plus a list
 * of PropertyDescriptorString entries. FilterConfigItem reads only DynamicLinqFormat.
 */
using galvotor.Library.BaseObjects;
using System.Collections.Generic;

namespace galvotor.Library.ConfigItems.Config.ConfigItems
{
    public sealed class FilterConfig
    {
        private string _devExpressFormat;
        private string _dynamicLinqFormat;

        /// <summary>
        /// Starts as an empty list; the setter may replace it with another list, including null.
        /// </summary>
        private List<PropertyDescriptorString> _propertyCollectionHolder = new List<PropertyDescriptorString>();

        public string DevExpressFormat
        {
            get
            {
                return _devExpressFormat;
            }
            set
            {
                _devExpressFormat = value;
            }
        }

        public string DynamicLinqFormat
        {
            get
            {
                return _dynamicLinqFormat;
            }
            set
            {
                _dynamicLinqFormat = value;
            }
        }

        public List<PropertyDescriptorString> PropertyCollectionHolder
        {
            get { return _propertyCollectionHolder; }
            set { _propertyCollectionHolder = value; }
        }
    }
}
