using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.TabularData.Helper
{
    public static class CollectionHelper
    {
        /// <summary>
        /// True when the sequence is not null and holds at least one element.
        /// </summary>
        public static bool HasItems<T>(IEnumerable<T> source)
        {
            return source != null && source.Any();
        }
    }
}
