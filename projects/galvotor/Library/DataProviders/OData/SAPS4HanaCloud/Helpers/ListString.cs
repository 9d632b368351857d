using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers
{
    /// <summary>
    /// Represents values seperated with a seperator string
    /// </summary>
    public class ListString
    {
        private List<string> _values = new List<string>();

        /// <summary>
        /// Parses the list string and assigns the values in a list
        /// </summary>
        /// <param name="list">The list value to seperate into a list</param>
        public ListString(string list)
        {
            if (string.IsNullOrEmpty(list))
                return;

            // Items are trimmed, so "a, b" gives "a" and "b"; empty items between commas are kept.
            this._values.AddRange(list.Split(',').Select(x => x.Trim()).ToList());
        }

        public ListString(IEnumerable<string> values)
        {
            if (values == null)
                return;

            this._values.AddRange(values);
        }
        /// <summary>
        /// gets the list that contains the seperated string value
        /// </summary>
        public List<string> Values
        {
            get
            {
                return this._values;
            }
        }

        public override string ToString()
        {
            return string.Join(",", this._values);
        }
    }
}
