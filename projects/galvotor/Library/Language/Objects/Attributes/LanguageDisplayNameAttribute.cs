namespace galvotor.Library.Language.Objects.Attributes
{
	/// <summary>
	/// Attribute to mark a member as a string info resource entry.
	/// </summary>
	public sealed class LanguageDisplayNameAttribute : DefaultTextAttribute
	{
		/// <summary>
		/// Sets only the default text; translator information is passed as empty.
		/// </summary>
		public LanguageDisplayNameAttribute(string defaultText)
			: base(defaultText, string.Empty)
		{
		}
	}
}
