using System;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Holds an error from the system to display on the front end.
	/// </summary>
	[Serializable]
	public class ErrorMessage : MessageBase
	{
		public ErrorMessage()
		{
		}

		/// <summary>
		/// Sets only Text; Key, Description, ErrorCode and ErrorType stay null.
		/// </summary>
		public ErrorMessage(string messageText)
		{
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
