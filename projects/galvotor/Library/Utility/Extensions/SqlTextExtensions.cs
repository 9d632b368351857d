using System.Collections.Generic;

namespace galvotor.Library.Utility.Extensions
{
    /// <summary>
    /// Values written into SQL text and key lists.
    /// </summary>
    public static class SqlTextExtensions
    {
        /// <summary>
        /// The SQL literal of a flag as the databases store it: 1 for true, 0 for false.
        /// </summary>
        public static string SqlFormat(this bool value)
        {
            return value ? "1" : "0";
        }

        /// <summary>
        /// The parts of a key as one text, separated by commas: {"4711", "A"} gives "4711,A".
        /// </summary>
        public static string FlattenAndCommify(this IEnumerable<string> values)
        {
            return string.Join(",", values);
        }
    }
}
