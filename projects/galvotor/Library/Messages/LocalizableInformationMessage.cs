/*
 * Information message whose Text is an ILocalizedString, resolved per language. Key, description
 * and attributes come from LocalizableMessageBase.
 */
using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Message holding an information message.
	/// </summary>
	[Serializable]
	public class LocalizableInformationMessage : LocalizableMessageBase, ILocalizableInformationMessage
	{
		public LocalizableInformationMessage()
		{
		}

		public LocalizableInformationMessage(ILocalizedString messageText)
		{
			Text = messageText;
		}
	}
}
