/*
 * Formats text with the invariant culture, taking the first parameter value as the composite
 * format string and every later value as an argument, and returning null for a null format.
 */
using System.Globalization;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [Language.Objects.Attributes.LanguageDisplayName("StringFormat")]
    [Language.Objects.Attributes.LanguageDescription("Returns a string based on a format and specific arguments. The formatting uses Invariant culture.")]
    public class StringFormatProcessor : BaseProcessor
    {
        public StringFormatProcessor()
            : base(2, 99,
                    new ProcessorParameterDefinition
                        { Name = "format"
                        , Description = "The formatting of the string. Could look like this: \"Params: 1{0}, 2{1}\""},
                    new ProcessorParameterDefinition
                        {Name = "arguments"
                        ,Description = "The arguments that the formatting-string are inserted into. Amount of arguments = amount of arguments in the formatting + 1, since the first parameter is the formatting-string."})
        { }

        public override object Execute()
        {
            if (this.ParameterValues[0] != null)
            {
                string format = this.ParameterValues[0].ToString();

                // With only the format present, it still goes through string.Format, so escaped
                // braces such as {{ become { and any placeholder throws FormatException.
                if (this.ParameterValues.Count > 1)
                {
                    // Arguments shift down by one, so value 1 fills {0}: format "Params: 1{0},
                    // 2{1}" with 7 and 8 gives "Params: 17, 28".
                    object[] args = new object[ParameterValues.Count - 1];

                    for (int i = 1; i < ParameterValues.Count; i++)
                    {
                        args[i - 1] = this.ParameterValues[i];
                    }

                    // A placeholder index beyond the supplied arguments makes string.Format throw
                    // FormatException, and null arguments are written as empty text.
                    return string.Format(CultureInfo.InvariantCulture, format, args);
                }
                else
                    return string.Format(CultureInfo.InvariantCulture, format);

            }
            else
                return null;
        }
    }
}
