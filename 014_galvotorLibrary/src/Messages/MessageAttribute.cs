using System;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Attribute which can be attached to messages.
	/// </summary>
	[Serializable]
	public class MessageAttribute
	{
	}
}
