namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Attribute on member in translation item
	/// </summary>
	public class MemberAttribute
	{
		/// <summary>
		/// Attribute type
		/// </summary>
		public LanguageAttributeTypeEnum LanguageAttributeType { get; set; }

		/// <summary>
		/// attribute text
		/// </summary>
		public string MemberText { get; set; }

		/// <summary>
		/// is the item deleted (no longer is to be used)
		/// </summary>
		public bool IsDeleted { get; set; }
	}
}
