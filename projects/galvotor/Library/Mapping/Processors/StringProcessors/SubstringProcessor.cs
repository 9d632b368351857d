/*
 * Returns part of a value's text from a zero-based start with a given length, clamping the part to
 * the end of the text, returning an empty string when the start is at or past the end, and giving
 * null for a null value.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDisplayName("SUBSTRING")]
    [LanguageDescription("Retrieves a substring from a value. The substring starts at a specified character position and has a specified length. If the start falls outside the length and Empty string is used. If the start + length falls outside the length of the value then the part is until the end of the value.")]
    public class SubstringProcessor : BaseProcessor
    {
        public override int MinAmountOfParameters
        {
            get { return 3; }
        }

        public override int MaxAmountOfParameters
        {
            get { return 3; }
        }


        static List<ProcessorParameterDefinition> processorParameterDefinitions;
        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                // Built on the first read, after which every instance shares this one static list.
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to process." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "startPositions", Description = "The position where the returned string starts. Zero indexed." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "length", Description = "The total of characters in the substring." });
                }

                return processorParameterDefinitions;
            }
        }

        public override object Execute()
        {
            if (this.ParameterValues[0] != null)
            {
                string value = this.ParameterValues[0].ToString();

                // Both numbers go through Convert.ToInt32 with the invariant culture, so numeric
                // text is accepted and a null converts to 0.
                int from = Convert.ToInt32(this.ParameterValues[1], CultureInfo.InvariantCulture);
                // Example with "abcdef": start 2 and length 3 give "cde"; start 4 and length 5
                // have only 2 characters left, so the result is "ef"; start 6 returns "". A
                // negative start or a negative length reaches Substring and throws
                // ArgumentOutOfRangeException.
                int length = Convert.ToInt32(this.ParameterValues[2], CultureInfo.InvariantCulture);

                // if start outside the value then only return empty string.
                if (from >= value.Length)
                    return string.Empty;

                // if from - value length goes outside then the length is shortened to the end of the string
                if (value.Length - from <= length)
                    return  value.Substring(from, value.Length - from);
                else
                    return value.Substring(from, length);

            }
            else
                return null;

        }
    }
}
