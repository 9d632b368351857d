/*
 * Breaks long SQL fragments into CRLF-separated lines, splitting only at separators that lie
 * outside single-quoted text.
 */
namespace galvotor.Library.DataProviders.SapRfc
{
    public static class StringHelpers
    {

        /// <summary>
        /// Blank input gives an empty string, and input shorter than maxSize comes back unchanged.
        /// Otherwise the scan remembers the last space, parenthesis, comma or equals sign outside
        /// quotes; once the current line reaches maxSize characters, it cuts just after that
        /// separator, which stays at the line's end. With no separator seen yet, the line grows
        /// past maxSize until one appears. Example: 100 characters with one space at index 60 give
        /// a 61-character first line, then the remaining 39.
        /// </summary>
        public static string StringSplitToLinesForSapRfcParameterLimitations(string input, int maxSize = 70)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return string.Empty;
            }
            if (input.Length < maxSize)
            {
                return input;
            }

            int index = 0;
            int pos = 0;
            bool foundSplit = false;
            int start = 0;
            // True between an opening and closing single quote; separators inside are ignored, so
            // quoted literals are never split.
            bool sqMode = false;
            string s = string.Empty;
            int firstSPos = maxSize;

            string stemp = string.Empty;

            int lineLength = 0;
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                lineLength = (index - start) + 1;

                if (!sqMode)
                {

                    if ((c == ' ') || (c == '(') || (c == ')') || (c == ',') || (c == '='))
                    {
                        pos = index;
                        foundSplit = true;
                    }
                    else if ((c == '\'') && (!sqMode))
                    {
                        sqMode = true;
                    }
                }
                else if (c == '\'')
                {
                    sqMode = false;
                }

                // The last character flushes whatever remains as the final line, however short.
                if (index + 1 == input.Length)
                {
                    string endPart = input.Substring(start, (index - start) + 1);
                    s = s + stemp + endPart;
                    stemp = "\r\n";
                    continue;
                }

                if ((lineLength >= firstSPos) && (foundSplit))
                {
                    string part = input.Substring(start, (pos - start) + 1);
                    start = pos + 1;
                    s = s + stemp + part;
                    stemp = "\r\n";

                    foundSplit = false;
                }

                index++;
            }
            return s;
        }
    }
}
