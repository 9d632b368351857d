namespace galvotor.Library.Converters
{
    /// <summary>
    /// Converter for octal numbers in System 8 (digits from 0 to 7).
    /// </summary>
    public class OctalNumberConverter : Base10Converter
    {
        /// <summary>
        /// Initializes a new <see cref="OctalNumberConverter"/> with the digits: 0, 1, 2, 3, 4, 5, 6, 7
        /// </summary>
        public OctalNumberConverter() : base("01234567") { }
    }
}
