using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.VismaEAccounting
{
    /// <summary>
    /// This class contains extension functionalities for strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Converts a string to a list of strings.
        /// </summary>
        /// <param name="value">the string</param>
        public static IEnumerable<String> AsEnumerable(this string value) => new List<String>() { value };

        /// <summary>
        /// This function returns the string converted into an integer.
        /// </summary>
        /// <param name="s">The string to convert</param>
        /// <returns>Int?</returns>
        public static int? ToNullableInt(this string s)
        {
            int i;
            // int.TryParse uses the current culture and gives false for null, empty, non-numeric
            // or out-of-range text. So "42" gives 42, but "4.2" or "3000000000" give null.
            if (int.TryParse(s, out i)) return i;
            return null;
        }


    }
}
