namespace galvotor.Library.Converters
{
    /// <summary>
    /// Converter for binary numbers in system 2 (0 and 1).
    /// </summary>
    public class BinaryNumberConverter : Base10Converter
    {
        /// <summary>
        /// Initializes a new <see cref="BinaryNumberConverter"/> with the digits: 0, 1.
        /// </summary>
        public BinaryNumberConverter() : base("01") { }
    }
}
