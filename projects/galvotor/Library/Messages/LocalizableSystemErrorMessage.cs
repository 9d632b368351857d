using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Holds an error from the system to display on the front end.
	/// </summary>
	[Serializable]
	public class LocalizableSystemErrorMessage : LocalizableErrorMessage, ILocalizableSystemErrorMessage
	{
		/// <summary>
		/// There is no parameterless constructor, so every instance must be given a text.
		/// </summary>
		public LocalizableSystemErrorMessage(ILocalizedString messageText)
		{
			Text = messageText;
		}
	}
}
