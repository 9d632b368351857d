/// <summary>
/// Holds constant strings for the product's version, name and name part.
/// </summary>
internal static class ProductState
{
	public const string Version = "1.26.0.4739";
	public const string Name = "";
	public const string NamePart = "";
}
