using System;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Holds an error from the system to display on the front end.
	/// </summary>
	[Serializable]
	public class LocalizableErrorMessage : LocalizableMessageBase, ILocalizableErrorMessage
	{
		public LocalizableErrorMessage()
		{
		}

		public LocalizableErrorMessage(ILocalizedString messageText)
		{
			// The localized object is stored as is and is resolved to a string per language later,
			// not here.
			Text = messageText;
		}

		/// <summary>
		/// Gets or sets the error code.
		/// </summary>
		/// <value>
		/// The error code.
		/// </value>
		public string ErrorCode { get; set; }

		/// <summary>
		/// Gets or sets the type of the error.
		/// </summary>
		/// <value>
		/// The type of the error.
		/// </value>
		public string ErrorType { get; set; }
	}
}
