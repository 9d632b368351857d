using System.Collections.Generic;
using System.Linq;

// In the root namespace so that every part (galvotor.Library.*, galvotor.Common.*) sees these
// without a using.
namespace galvotor
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when the sequence is not null and holds at least one element.
        /// </summary>
        public static bool HasAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return source.HasAny();
        }

        public static bool IsFilled<T>(this IEnumerable<T> source)
        {
            return source.HasAny();
        }

        public static bool CountMoreThenZero<T>(this IEnumerable<T> source)
        {
            return source.HasAny();
        }

        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source.HasAny();
        }

        /// <summary>
        /// The elements' texts joined into one string, by default without a separator.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> source, string separator = "")
        {
            return string.Join(separator, source);
        }
    }
}
