using System;
using System.Collections.Generic;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Provides the base class for all messages.
	/// </summary>
	[Serializable]
	public class MessageBase
	{
		/// <summary>
		/// Starts as an empty list, but the setter accepts null. Unlike LocalizableMessageBase,
		/// Text and Description here are plain strings that are already resolved.
		/// </summary>
		private List<IMessageAttribute> _MessageAttributes = new List<IMessageAttribute>();

		/// <summary>
		/// Key is used by the client to identify the message when showing on ui
		/// entries formatted as '[MESSAGE]: PARAM' fx. MSG_INFO_EMPTY_CART: shoppingCart.name  '[MSG_INFO_EMPTY_CART]: mummusCart'
		/// </summary>
		/// <value>
		/// The key.
		/// </value>
		public string Key { get; set; }


		/// <summary>
		/// Gets or sets the message text.
		/// </summary>
		/// <value>
		/// The message text.
		/// </value>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the message attributes.
		/// </summary>
		/// <value>The message attributes.</value>
		public List<IMessageAttribute> MessageAttributes
		{
			get { return _MessageAttributes; }
			set { _MessageAttributes = value; }
		}
	}
}
