using System;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Attribute which can be attached to messages.
	/// </summary>
	[Serializable]
	public class MessageAttribute : IMessageAttribute
	{
	}

	/// <summary>
	/// Contract of the attributes attached to messages.
	/// </summary>
	public interface IMessageAttribute
	{
	}
}
