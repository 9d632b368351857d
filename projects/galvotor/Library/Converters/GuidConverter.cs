using System;

namespace galvotor.Library.Converters
{
    public static class GuidConverter
    {
        /// <summary>
        /// Constructs a <see cref="Guid"/> from a String
        /// </summary>
        public static Guid Convert(string text)
        {
            return Guid.Parse(text);
        }
        /// <summary>
        /// Constructs a Nullable <see cref="Guid"/> from a String
        /// </summary>
        public static Guid? ConvertNullable(string text)
        {
            // Only null or empty yields null. Whitespace or malformed text still reaches
            // Guid.Parse and throws FormatException.
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            else
            {
                return Convert(text);
            }
        }
    }
}
