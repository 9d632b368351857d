/*
 * Strips every character that is not a decimal digit from a single input value and returns the
 * remaining digits as a string, or null when the input is null.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    /// <summary>
    /// Returns only digits from a passed string
    /// </summary>
    [Language.Objects.Attributes.LanguageDisplayName("RETURNDIGITSONLY")]
    public class ReturnDigitsOnly : BaseProcessor
    {
        public override int MinAmountOfParameters
        {
            get { return 1; }
        }

        public override int MaxAmountOfParameters
        {
            get { return 1; }
        }

        static List<ProcessorParameterDefinition> processorParameterDefinitions;
        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to process." });
                }

                return processorParameterDefinitions;
            }
        }

        public override object Execute()
        {
            if (ParameterValues[0] != null)
            {
                // The pattern matches any non-digit, and a new Regex is built on every call; in
                // .NET, \d also matches Unicode decimal digits, not only 0 to 9.
                Regex regexObj = new Regex(@"[^\d]");

                // Example: "A1-B2.3" becomes "123", and a value with no digits becomes an empty
                // string, not null.
                return regexObj.Replace(ParameterValues[0].ToString(), "");
            }
            else
                return null;
        }
    }
}
