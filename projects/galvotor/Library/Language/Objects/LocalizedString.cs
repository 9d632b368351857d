using System;
using System.Linq.Expressions;

namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Represents a localized string (length of string varies depending on language being used).
	/// </summary>
	public class LocalizedString : ILocalizedString
	{
		/// <summary>
		/// The same fixed text is returned for every language code; subclasses may override
		/// GetString.
		/// </summary>
		private string mStringValue;

		public LocalizedString(string value)
		{
			this.mStringValue = value;
		}

		public LocalizedString()
		{
			// With this constructor, GetString returns null.
			this.mStringValue = null;
		}

		public virtual string GetString(string languageCode)
		{
			return this.mStringValue;
		}

		public override string ToString()
		{
			// Uses the "en_us" code only to build a display text such as "<type name>: Save".
			return String.Format("{0}: {1}", GetType(), GetString("en_us"));
		}

		/// <summary>
		/// Provides the ability to format an <see cref="ILocalizedString"/> using <paramref name="args"/>.
		/// </summary>
		/// <param name="format">The <see cref="ILocalizedString"/> to format using <paramref name="args"/> as argument(s).</param>
		/// <param name="args">The argument(s) used to format <paramref name="format"/>.</param>
		/// <returns>Returns an <see cref="ILocalizedString" /> that is <paramref name="format" /> that have been formatted using <paramref name="args" />
		/// if <paramref name="format" /> is non-<c>null</c>, <c>null</c> otherwise.</returns>
		public static ILocalizedString Format(ILocalizedString format, params object[] args)
		{
			// A null format gives null, not an empty string, so callers must check. The arguments
			// are kept as passed; with null arguments the text stays unformatted.
			if (format != null)
			{
				return new FormattedLocalizedString(format, args);
			}

			return null;
		}

		/// <summary>
		/// Provides the ability to create an ILocalizedString using <paramref name="format"/> as format string
		/// and <paramref name="args"/> as arguments.
		/// </summary>
		/// <typeparam name="T">The object type, which member has the format string.</typeparam>
		/// <param name="format">The localized format string.</param>
		/// <param name="args">The format arguments to be inserted within <paramref name="format"/>.</param>
		/// <returns>Returns an <see cref="ILocalizedString" /> that is <paramref name="format" /> that have been formatted using <paramref name="args" />
		/// if <paramref name="format" /> is non-<c>null</c>, <c>null</c> otherwise.</returns>
		public static ILocalizedString Format<T>(Expression<Func<T, string>> format, params object[] args)
			where T : LanguageItemsBase, new()
		{
			if (format != null)
			{
				// The LocalizedString<T> constructor throws ArgumentException when the expression
				// does not select a property that carries LanguageItemAttribute.
				return new FormattedLocalizedString(new LocalizedString<T>(format), args);
			}

			return null;
		}

		/// <summary>
		/// Provides the ability to create an <see cref="ILocalizedString"/> using <paramref name="format"/> as format string
		/// and <paramref name="args"/> as arguments.
		/// </summary>
		/// <param name="format">The format string.</param>
		/// <param name="args">The format arguments to be inserted within <paramref name="format"/>.</param>
		/// <returns>Returns an <see cref="ILocalizedString" /> that is <paramref name="format" /> that have been formatted using <paramref name="args" />
		/// if <paramref name="format" /> is non-<c>null</c>, <c>null</c> otherwise.</returns>
		public static ILocalizedString Format(string format, params object[] args)
		{
			if (format != null)
			{
				// Wraps the plain text as a fixed-text format. No wrapper is built for a null
				// format.
				return new FormattedLocalizedString(new LocalizedString(format), args);
			}

			return null;
		}

		/// <summary>
		/// Provides the ability to join <paramref name="joinArgs"/> using <paramref name="separator"/> as separator.
		/// </summary>
		/// <param name="separator">The separator used to separate the join arguments.</param>
		/// <param name="joinArgs">The join arguments to be joined using <paramref name="separator"/> as separator.</param>
		/// <returns>Returns an <see cref="ILocalizedString" /> that holds the strings in <paramref name="joinArgs" />
		/// seperated with <paramref name="separator" />.</returns>
		public static ILocalizedString Join(string separator, params object[] joinArgs)
		{
			// A null separator still becomes a LocalizedString, whose text is null; string.Join
			// treats a null separator as empty.
			return LocalizedString.Join(new LocalizedString(separator), joinArgs);
		}

		/// <summary>
		/// Provides the ability to join <paramref name="joinArgs"/> using <paramref name="separator"/> as
		/// seperator.
		/// </summary>
		/// <param name="separator">The object that provides the separator.</param>
		/// <param name="joinArgs">The join arguments.</param>
		/// <returns>Returns an <see cref="ILocalizedString" /> that holds the strings in <paramref name="joinArgs" />
		/// seperated with <paramref name="separator" />.</returns>
		public static ILocalizedString Join(ILocalizedString separator, params object[] joinArgs)
		{
			// Unlike Format, this never returns null; a wrapper is always built.
			return new JoinedLocalizedString(separator, joinArgs);
		}
	}
}
