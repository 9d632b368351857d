/*
 * Turns one mapping parameter into a long in the same order as the decimal converter. Null and
 * blank text give null, and non-text values go through Convert. Text is parsed under the invariant
 * culture, then the current culture. The parameter definition list is created once and shared by
 * every instance.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace galvotor.Library.Mapping.Processors.ConvertProcessors
{
    [LanguageDescription("Converts a text to a whole number (Int64); an empty text gives null.")]
    [LanguageDisplayName("ConvertToInt64")]
    public class ConvertToInt64Processor : BaseProcessor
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

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The value to convert." });
                }

                return processorParameterDefinitions;
            }
        }

        /// <summary>
        /// A text is read with the invariant culture, then with the current culture; a text
        /// neither reads throws FormatException. Other values are converted directly.
        /// </summary>
        public override object Execute()
        {
            // A missing parameter counts as null.
            object value = this.ParameterValues.Count > 0 ? this.ParameterValues[0] : null;

            if (value == null)
            {
                return null;
            }

            string text = value as string;
            if (text == null)
            {
                // Convert.ToInt64 rounds a fractional number to the nearest even integer, so 2.5
                // gives 2 and 3.5 gives 4.
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            foreach (var culture in new[] { CultureInfo.InvariantCulture, CultureInfo.CurrentCulture })
            {
                try
                {
                    // The styles allow a sign, surrounding white space and group separators, but
                    // no decimal point. So "1,234" reads as 1234 under the invariant culture.
                    // "1.5" fails there, and in a culture whose group separator is '.' it then
                    // reads as 15. An OverflowException is not caught.
                    return long.Parse(text, NumberStyles.Integer | NumberStyles.AllowThousands, culture);
                }
                catch (FormatException)
                {
                }
            }

            throw new FormatException(string.Format("'{0}' is not a valid whole number (Int64).", text));
        }
    }
}
