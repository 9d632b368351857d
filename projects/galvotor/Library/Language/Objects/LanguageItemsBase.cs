namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Base class used when adding localization to an entity class using methods in <see cref="LocalizedString"/>.
	/// </summary>
	public abstract class LanguageItemsBase
	{
		/// <summary>
		/// Language code of the language represented by said items.
		/// </summary>
		public string LanguageCode
		{
			// Plain auto-property: it holds whatever code is assigned, and no format is checked.
			get;
			set;
		}
	}
}
