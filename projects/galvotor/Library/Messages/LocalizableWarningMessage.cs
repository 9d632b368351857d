/*
 * Warning message with an ILocalizedString Text, and its other members from
 * LocalizableMessageBase. The parameterless constructor leaves Text null.
 */
using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	[Serializable]
	public class LocalizableWarningMessage : LocalizableMessageBase, ILocalizableWarningMessage
	{
		public LocalizableWarningMessage()
		{
		}

		public LocalizableWarningMessage(ILocalizedString messageText)
		{
			Text = messageText;
		}
	}
}
