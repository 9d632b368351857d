/*
 * Strips leading characters from the string form of the first parameter. One parameter strips
 * leading whitespace; extra parameters are joined, passed through
 * TrimStartAndEndProcessor.UnEscape and become the set of characters removed from the start. A
 * null first value returns null, and an empty ParameterValues list throws an exception with a
 * localized message.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
	[LanguageDescriptionAttribute("Returns a string that remains after leading spaces are removed. If more than one parameter is specified it will remove all leading occurences of the characters specified in parameters 2 to 99. If you use more than 1 parameter you must also include explicitly include the space if you want to remove that as well.")]
	[LanguageDisplayNameAttribute("TRIMSTART")]
	public class TrimStartProcessor : Processors.BaseProcessor
	{
		/// <summary>
		/// Allows 1 to 99 parameters instead of the base limits, which would both be 1 here.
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
                // Lazily built once into a static field shared across all instances, so the
                // language provider is asked only on first use.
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

			// Without at least one value no branch below returns, and the exception at the end is
			// thrown.
			if (ParameterValues.Count > 0)
			{
				// Comes first, so a null value returns null whatever trim characters follow.
				if (ParameterValues[0] == null)
				{
					return null;
				}
				else if (ParameterValues.Count == 1)
				{
					if (ParameterValues[0] != null)
						return ParameterValues[0].ToString().TrimStart();
					else
						return null;
				}
				else if (ParameterValues.Count > 1)
				{
					// create array of chars to trim
					var sb = new StringBuilder();
					// Every extra parameter contributes its characters to one set; "a" and "bc"
					// act the same as "abc".
					foreach (var val in ParameterValues.Skip(1))
					{
						sb.Append(val.ToString());
					}
					// Example: values "00042", "0" give the set {'0'} and the result "42"; a
					// parameter of backslash-t adds a tab to the set.
					var chars = TrimStartAndEndProcessor.UnEscape(sb.ToString()).ToCharArray();
					return ParameterValues[0].ToString().TrimStart(chars);
				}
			}
			// Reached only when ParameterValues is empty.
			throw new Exception(Language.Language.GetLanguageProvider().GetStandardExpression(Language.StandardExpressionIdentifierEnum.NotValidExpression));
		}
	}
}
