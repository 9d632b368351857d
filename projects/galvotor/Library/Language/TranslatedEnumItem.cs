namespace galvotor.Library.Language
{
	/// <summary>
	/// Item used by Web and other clients to display enum items with localized display values. 
	/// </summary>
	public class TranslatedEnumItem
	{
		/// <summary>
		/// Gets or sets a value indicating display name of the enum item. It will be localized to fit the language that the app is set to.
		/// </summary>
		/// <value>
		/// The display name displayed of the enum item.
		/// </value>
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets a value indicating the value stored on the server when choosing corresponding DisplayName.
		/// </summary>
		/// <value>Server side value.</value>
		public object Value { get; set; }
	}
}
