/*
 * Trims both ends of the first parameter's string form, and also provides UnEscape, which the
 * start-only and end-only trim processors call as well. With a single parameter Execute strips
 * surrounding whitespace; with more, it joins the string forms of parameters two onward, unescapes
 * them into a character set and strips those characters from both ends. A null first value returns
 * null, and an empty ParameterValues list throws an exception carrying a localized message.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
	[LanguageDisplayNameAttribute("TRIMALL")]
	[LanguageDescriptionAttribute("Returns a string that remains after leading and trailing spaces are removed. If more than one parameter is specified it will remove all leading and trailing occurences of the characters specified in parameters 2 to 99. If you use more than 1 parameter you must also include explicitly include the space if you want to remove that as well.")]
	public class TrimStartAndEndProcessor : Processors.BaseProcessor
	{
		/// <summary>
		/// Accepts 1 to 99 parameters; without these overrides both limits would be 1, the length
		/// of the definitions list below.
		/// </summary>
		public override int MinAmountOfParameters
		{
			get
			{
				return 1;
			}
		}

		public override int MaxAmountOfParameters
		{
			get
			{
				return 99;
			}
		}

		private static List<ProcessorParameterDefinition> _processorParameterDefinition = null;
		public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
		{
			get
			{
                // Created on first access and held in a static field, so all instances share one
                // list whose name and description come from the language provider at that moment;
                // later language changes do not refresh them.
                if (_processorParameterDefinition == null)
                {
					_processorParameterDefinition = new List<ProcessorParameterDefinition>();
					ProcessorParameterDefinition pd = new ProcessorParameterDefinition();
					pd.Name = Language.Language.GetLanguageProvider().GetStandardExpression(Language.StandardExpressionIdentifierEnum.ValueOrSubcollection);
					pd.Description = Language.Language.GetLanguageProvider().GetStandardExpression(Language.StandardExpressionIdentifierEnum.ValueOrSubcollection_Description);
					_processorParameterDefinition.Add(pd);
				}
				return _processorParameterDefinition;
			}
		}

		public override object Execute()
		{

			// Every return below needs at least one value; an empty list drops through to the
			// exception at the end.
			if (ParameterValues.Count > 0)
			{
				// Tested before the count, so a null value gives null even when trim characters
				// follow.
				if (ParameterValues[0] == null)
				{
					return null;
				}
				else if (ParameterValues.Count == 1)
				{
					if (ParameterValues[0] != null)
						return ParameterValues[0].ToString().Trim();
					else
						return null;
				}
				else if (ParameterValues.Count > 1)
				{
					// create array of chars to trim
					var sb = new StringBuilder();
					// All extra parameters are concatenated into one character set: "x", "ab", "c"
					// trims any of x, a, b and c.
					foreach (var val in ParameterValues.Skip(1))
					{
						sb.Append(val.ToString());
					}
					// Escapes are resolved after joining, so a backslash ending one parameter
					// pairs with the first character of the next: parameters backslash and "n"
					// yield a newline.
					var chars = UnEscape(sb.ToString()).ToCharArray();
					// With "--ab--" and "-" the result is "ab"; with "  ab  " and "-" the spaces
					// stay, because the space is not in the set.
					return ParameterValues[0].ToString().Trim(chars);
				}
			}
			// Reached only when ParameterValues is empty.
			throw new Exception(Language.Language.GetLanguageProvider().GetStandardExpression(Language.StandardExpressionIdentifierEnum.NotValidExpression));
		}

        /// <summary>
        /// Replaces escape sequences with the characters they stand for: a backslash followed by
        /// backslash, quote, double quote, n, r, t, 0, a, f or v becomes that one character. A
        /// backslash before any other character is dropped and the character kept, and a lone
        /// backslash at the end is kept.
        /// </summary>
        public static string UnEscape(string s)
        {
            char[] chars = s.ToCharArray();
            // The output never grows, since each pair shrinks to one character and everything else
            // copies one for one, so the input's length is enough; target_index ends as the real
            // length.
            char[] target = new char[chars.Length];
            int target_index = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                // A final backslash has no follower, fails this test and is copied unchanged by
                // the else branch.
                if (chars[i] == '\\' && (i + 1 < chars.Length))
                {
                    switch (chars[i + 1])
                    {
                        // i++ skips the second backslash so it cannot start a new escape:
                        // backslash, backslash, n gives a backslash followed by n, not a newline.
                        case ('\\'):
                            {
                                target[target_index] = '\\';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('\''):
                            {
                                target[target_index] = '\'';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('"'):
                            {
                                target[target_index] = '\"';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('n'):
                            {
                                target[target_index] = '\n';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('r'):
                            {
                                target[target_index] = '\r';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('t'):
                            {
                                target[target_index] = '\t';
                                target_index++;
                                i++;
                            }
                            break;
                        // Only the single 0 is read; following digits copy as ordinary characters,
                        // so backslash-0-1 gives NUL then '1'.
                        case ('0'):
                            {
                                target[target_index] = '\0';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('a'):
                            {
                                target[target_index] = '\a';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('f'):
                            {
                                target[target_index] = '\f';
                                target_index++;
                                i++;
                            }
                            break;
                        case ('v'):
                            {
                                target[target_index] = '\v';
                                target_index++;
                                i++;
                            }
                            break;
                        // The backslash is dropped and i is not advanced, so the next pass copies
                        // the following character: backslash-q becomes q.
                        default:
                            // unnecessary '\' in string.  Do nothing.
                            break;
                    }
                }
                else
                {
                    // Ordinary character, copied as is.
                    target[target_index] = chars[i];
                    target_index++;
                }
            }
            // Only the first target_index entries are filled; the rest of target is ignored.
            return (new String(target, 0, target_index));
        }
    }
}
