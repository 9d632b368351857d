/*
 * String helpers that tell SQL command text from OData paths and cut strings at a given character.
 */
using System;
using System.Linq;
using galvotor.Library.DataProviders.OData.SAPS4HanaCloud.Helpers;

namespace galvotor.Library.DataProviders.OData.SAPS4HanaCloud
{
    public static class Utils
    {
        public static QueryType GetQueryType(string commandtext)
        {
            // The check is case-insensitive: "SELECT Name FROM A_Product" counts as SQL, while
            // "A_Product?$select=Name" has no "from" and counts as OData.
            string temp = commandtext.ToLower();

            if (temp.Contains("select") && temp.Contains("from"))
                return QueryType.SQL;

            return QueryType.OData;
        }

        public static string Start(this string s, char splitter)
        {
            int pos = s.IndexOf(splitter);
            // pos > 0 means a splitter found at index 0, or not found at all, returns the whole
            // string.
            if (pos > 0)
                return s.Substring(0, pos);
            return s;
        }
        public static string End(this string s, char splitter)
        {
            int pos = s.IndexOf(splitter);
            // The splitter is kept: "a?b" gives "?b".
            if (pos > 0)
                return s.Substring(pos, s.Length - pos);
            return s;
        }

        public static string TillFirstNonLetter(this string s)
        {
            char[] letters = s.ToCharArray();
            int pos = letters.Length;

            for (int i = 0; i < s.Length; i++)
            {
                if (!char.IsLetter(letters[i]))
                {
                    pos = i;
                    break;
                }
            }
            //if nothing found don't return the entire string
            if (pos == 0)
                return string.Empty;
            return s.Substring(0, pos);
        }
    }
}  
