using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Holds a success message to be displayed to the user, ie: 'Item was saved successfully'
	/// </summary>
	[Serializable]
	public class LocalizableSuccessMessage : LocalizableInformationMessage, ILocalizableSuccessMessage
	{
		public LocalizableSuccessMessage()
		{
		}

		public LocalizableSuccessMessage(ILocalizedString messageText)
		{
			// Derives from the information message, so code matching on that base type also
			// matches success messages.
			Text = messageText;
		}
	}
}
