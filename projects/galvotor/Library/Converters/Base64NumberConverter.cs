namespace galvotor.Library.Converters
{
    /// <summary>
    /// Converter for Base64 (MIME) numbers in System 64 (Digits from A to Z, a to z, 0 to 9, + und /).
    /// <para>Note that "+" ist uses as "-" and "/" is used as "_".</para>
    /// </summary>
    public class Base64NumberConverter : Base10Converter
    {
        /// <summary>
        /// Initializes a new <see cref="Base64NumberConverter"/> with the digits: A-Z a-z 0-9 - _
        /// </summary>
        public Base64NumberConverter() : base("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_") { }
    }
}
