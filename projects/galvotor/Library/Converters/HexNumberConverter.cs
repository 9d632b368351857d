namespace galvotor.Library.Converters
{
	/// <summary>
	/// Converter for Hexadecimal numbers System 16 (0 to 9 and A to F).
	/// </summary>
	public class HexNumberConverter : Base10Converter
	{
		/// <summary>
		/// Initializes a new <see cref="HexNumberConverter"/> with the digits: "0123456789ABCDEF"
		/// </summary>
		public HexNumberConverter() : base("0123456789ABCDEF") { }
	}
}
