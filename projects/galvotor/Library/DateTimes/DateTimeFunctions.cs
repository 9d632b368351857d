using System;

namespace galvotor.Library.DateTimes
{
    public static class DateTimeFunctions
    {
        /// <summary>
        /// The later of the two points in time (compared as UTC instants); the first on a tie.
        /// </summary>
        public static DateTimeOffset Max(DateTimeOffset first, DateTimeOffset second)
        {
            return second > first ? second : first;
        }
    }
}
