/*
 * Left-aligns a value's text by padding it on the right to a given total width, with a space or a
 * supplied character, treating a null value as empty and throwing when the width is null.
 */
using System;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [Language.Objects.Attributes.LanguageDescription("Returns a new string that left-aligns the characters in this instance by padding them on the right with a specified Unicode character, for a specified total length.")]
    [Language.Objects.Attributes.LanguageDisplayName("StringPadRight")]
    public class StringPadRightProcessor : BaseProcessor
    {
        public StringPadRightProcessor()
            : base(2, 3,
                    new ProcessorParameterDefinition { Name = "value", Description = "The value to pad the right side of." },
                    new ProcessorParameterDefinition { Name = "totalWidth", Description = "The total amount of characters in the returned string." },
                    new ProcessorParameterDefinition { Name = "paddingChar", Description = "The character to pad with. If not set then an empty space if used" })
        {

        }

        public override object Execute()
        {
            string value = string.Empty;

            if (ParameterValues[0] != null)
                value = ParameterValues[0].ToString();

            if (ParameterValues[1] != null)
            {
                // Int32.Parse reads the width's text with the current culture, so "5.0" throws; a
                // width at or below the text length returns the text unchanged, and a negative
                // width throws.
                int totalWidth = Int32.Parse(ParameterValues[1].ToString());
                char paddingChar = ' ';

                // A third value must be text of exactly one character for Convert.ToChar; for
                // example, "42", 5 and "0" give "42000".
                if (ParameterValues.Count > 2)
                    paddingChar = Convert.ToChar(ParameterValues[2].ToString());


                return value.PadRight(totalWidth, paddingChar);
            }
            else
                throw new Exception("Total width is required.");

        }
    }
}
