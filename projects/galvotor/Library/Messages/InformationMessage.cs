using System;
using galvotor.Library.ResultMessages;

namespace galvotor.Library.Messages
{
	[Serializable]
	/// <summary>
	/// Message holding an information message.
	/// </summary>
	public class InformationMessage : MessageBase
	{
		public InformationMessage()
		{
		}

		public InformationMessage(string messageText)
		{
			// Sets only Text; the other fields keep their defaults.
			Text = messageText;
		}

		public InformationMessage(string messageText, InformationMessageTypeEnum informationMessageType)
		{
			Text = messageText;
			InformationMessageType = informationMessageType;
		}

		/// <summary>
		/// Whether this is a plain information, a success or a warning; plain information by default.
		/// </summary>
		public InformationMessageTypeEnum InformationMessageType { get; set; }
	}
}
