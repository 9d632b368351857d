using System;

namespace galvotor.Library.Language.Objects.Attributes
{
	/// <summary>
	/// Base class for all default text attributes.
	/// </summary>
	public abstract class DefaultTextAttribute : Attribute
	{
		protected DefaultTextAttribute(string defaultText, string translatorInformation = "")
		{
			// The default text is stored exactly as given, including null or empty.
			DefaultText = defaultText;
		}

		/// <summary>
		/// Contains information for the translator whats going on
		/// (ie 'translate a single string' where the string contains af format placeholders like %1 -> %2 error)...
		/// </summary>
		public string TranslatorInformation { get; set; }

		/// <summary>
		/// The text used to create a resources entry by default. Might be localized as well.
		/// </summary>
		public string DefaultText { get; set; }

		/// <summary>
		/// No constructor fills this; it is only set as a named attribute argument.
		/// </summary>
		public string UserInterfaceCode { get; set; }
	}
}
