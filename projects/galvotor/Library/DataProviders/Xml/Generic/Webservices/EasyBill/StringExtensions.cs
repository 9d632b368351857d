/*
 * Extension method that wraps one string as a one-item sequence.
 */
using System.Collections.Generic;

namespace galvotor.Library.DataProviders.Xml.Generic.Webservices.EasyBill
{
    public static class StringExtensions
    {

        /// <summary>
        /// When this namespace is in scope, "ab".AsEnumerable() binds here because string matches
        /// exactly. It yields the single item "ab" rather than the characters 'a' and 'b', and a
        /// null string yields one null item.
        /// </summary>
        public static IEnumerable<string> AsEnumerable(this string value)
        {
            return new List<string> { value };
        }
    }
}
