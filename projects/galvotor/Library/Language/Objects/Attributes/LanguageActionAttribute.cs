using System;

namespace galvotor.Library.Language.Objects.Attributes
{
	/// <summary>
	/// Marks a method that builds a localized message from a result: Key names the language item,
	/// Args the members of the result that fill its placeholders, in order.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class LanguageActionAttribute : Attribute
	{
		public LanguageActionAttribute(string key)
			: this(key, null)
		{
		}

		/// <summary>
		/// argument names the member whose value the message reports.
		/// </summary>
		public LanguageActionAttribute(string key, string argument)
		{
			Key = key;
			Argument = argument;
		}

		public string Key { get; }

		public string Argument { get; }

		public object[] Args { get; set; }

		/// <summary>
		/// The namespace the key is registered under.
		/// </summary>
		public string Namespace { get; set; }
	}
}
