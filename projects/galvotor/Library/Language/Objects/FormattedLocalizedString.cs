using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Language.Objects
{
	/// <summary>
	/// Implementation of the <see cref="ILocalizedString"/> interface that applies formatting to the string and
	/// its arguments.
	/// </summary>
	public class FormattedLocalizedString : ILocalizedString
	{
		/// <summary>
		/// May be null. GetString then returns the unformatted text.
		/// </summary>
		private object[] mFormatArgs;

		private ILocalizedString mStringValue;

		/// <summary>
		/// Initializes a new instance of <see cref="FormattedLocalizedString"/> using
		/// <paramref name="stringValue"/> as format and using <paramref name="formatArgs"/> as
		/// formatting arguments.
		/// </summary>
		/// <param name="stringValue">The <see cref="ILocalizedString"/> object that must be formatted.</param>
		/// <param name="formatArgs">The format arguments.</param>
		public FormattedLocalizedString(ILocalizedString stringValue, object[] formatArgs)
		{
			this.mStringValue = stringValue;
			this.mFormatArgs = formatArgs;
		}

		/// <summary>
		/// The object that represents the format string.
		/// </summary>
		public ILocalizedString FormatString
		{
			get { return this.mStringValue; }
		}

		/// <summary>
		/// The arguments that will be inserted within the format string.
		/// </summary>
		public IEnumerable<object> FormatArgs
		{
			get { return this.mFormatArgs.AsEnumerable(); }
		}

		public string GetString(string languageCode)
		{
			if (this.mFormatArgs != null)
			{
				// Copies the arguments so string.Format gets a separate array from the stored one;
				// localized arguments are resolved in the same language.
				object[] argValue = (from a in this.mFormatArgs
									 select (a is ILocalizedString ? ((ILocalizedString)a).GetString(languageCode) : a)).ToArray();

				// The format text is resolved for the language first and then filled. For example,
				// "{0} of {1}" with 3 and 5 gives "3 of 5". An index beyond the argument count
				// throws FormatException.
				return string.Format(this.mStringValue.GetString(languageCode), argValue);
			}

			return this.mStringValue.GetString(languageCode);
		}
	}
}
