using System;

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
	}
}
