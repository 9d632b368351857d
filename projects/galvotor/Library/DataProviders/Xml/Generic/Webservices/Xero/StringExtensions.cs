using System;
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.Xero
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
            // Same rules as the other ToNullableInt: culture-aware TryParse, so null, empty, "7.5"
            // or "9999999999" give null and "-12" gives -12.
            int i;
            if (int.TryParse(s, out i)) return i;
            return null;
        }
    }
}
