using System;
using System.Collections.Generic;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.Messages
{
	/// <summary>
	/// Represents the base class for all localizable messages.
	/// </summary>
	[Serializable]
	public class LocalizableMessageBase : ILocalizableMessageBase
	{
		/// <summary>
		/// Starts as an empty list, but the setter accepts null, so readers still have to check.
		/// Key is independent of the localized Text.
		/// </summary>
		private List<IMessageAttribute> _MessageAttributes = new List<IMessageAttribute>();

		/// <summary>
		/// Gets or sets the key.
		/// </summary>
		/// <value>The key.</value>
		public string Key { get; set; }

		/// <summary>
		/// Gets or sets the message text.
		/// </summary>
		/// <value>
		/// The message text.
		/// </value>
		public ILocalizedString Text { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public ILocalizedString Description { get; set; }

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
