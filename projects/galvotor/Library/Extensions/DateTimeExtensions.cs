using System;

namespace galvotor.Library.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The later of the two points in time; a missing first value gives the second.
        /// </summary>
        public static DateTimeOffset? Max(DateTimeOffset? first, DateTimeOffset second)
        {
            if (!first.HasValue || second > first.Value)
            {
                return second;
            }
            return first;
        }
    }
}
