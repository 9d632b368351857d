using System;
using System.Linq;

namespace galvotor.Library.Logging
{
	/// <summary>
	/// Provides a parser that is used when "flattening" exceptions for logging.
	/// </summary>
	public static class ExceptionToStringParser
	{
		/// <summary>
		/// Creates a <see cref="string"/> from <paramref name="ex"/> including inner exceptions.
		/// </summary>
		/// <param name="message">An optional message.</param>
		/// <param name="ex">The exception to be analyzed.</param>
		/// <param name="depth">The current depth (optional).</param>
		/// <returns>Returns a string formatted with exception information for <paramref name="ex" /> and its inner exceptions.</returns>
		public static string Parse(string message, Exception ex, int depth = 0)
		{
			string messageBuilder = null;

			// Recursion stops at ten levels. Inner exceptions deeper than that are dropped, and a
			// call at depth 10 or more returns null.
			if (depth < 10)
			{
				// Each nesting level indents by one more space; for example, depth 3 gives three
				// spaces.
				string pad = string.Concat(Enumerable.Repeat(" ", depth));
				var delimiter = Environment.NewLine;

				// A null exception gives null even when a message is passed.
				if (ex != null)
				{
					// The caller's message appears only at the top level, because recursive calls
					// pass null.
					if (!string.IsNullOrWhiteSpace(message))
					{
						messageBuilder +=
							pad + "Message: " + message + delimiter;
					}

					messageBuilder += pad + "Source: " + ex.Source + delimiter;

					messageBuilder += pad + "Target Site: " + ex.TargetSite + delimiter;

					messageBuilder += pad + "Message: " + ex.Message + delimiter;
					messageBuilder += pad + "Stack Trace: " + ex.StackTrace + delimiter;

					if (ex.Data != null && ex.Data.Count > 0)
					{
						// Prints the Data collection's type name, followed by one line per entry.
						messageBuilder += pad + "Data: " + ex.Data + delimiter;

						foreach (System.Collections.DictionaryEntry keyValuePair in ex.Data)
						{
							messageBuilder += pad + "  Key: " + keyValuePair.Key + ", Value: " + keyValuePair.Value + delimiter;
						}
					}

					if (ex.InnerException != null)
					{
						messageBuilder += pad + "Inner Exception: " + delimiter;

						messageBuilder += ExceptionToStringParser.Parse(null, ex.InnerException, depth + 1);
					}
				}
			}

			return messageBuilder;
		}
	}
}
