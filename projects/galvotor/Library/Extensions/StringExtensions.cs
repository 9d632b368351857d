namespace galvotor.Library.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The index of the n-th (1-based) occurrence of value at or after startIndex, or -1 when
        /// there are fewer: "A, B, C".IndexOfNth(',', 2, 0) gives 4.
        /// </summary>
        public static int IndexOfNth(this string text, char value, int n, int startIndex)
        {
            var index = startIndex - 1;
            for (var i = 0; i < n; i++)
            {
                index = text.IndexOf(value, index + 1);
                if (index < 0)
                {
                    return -1;
                }
            }

            return index;
        }
    }
}
