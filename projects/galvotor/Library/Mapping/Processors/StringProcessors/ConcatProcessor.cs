/*
 * Joins up to 99 mapping parameters into one text in their given order and skips nulls. Only the
 * first parameter is described in the definition list.
 */
using galvotor.Library.Language.Objects.Attributes;
using System.Collections.Generic;
using System.Text;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDescription("Joins the texts of all parameters; a null parameter adds nothing.")]
    [LanguageDisplayName("CONCAT")]
    public class ConcatProcessor : BaseProcessor
    {
        public override int MinAmountOfParameters
        {
            get { return 1; }
        }

        public override int MaxAmountOfParameters
        {
            get { return 99; }
        }

        /// <summary>
        /// Static and filled on first read, so all instances share this list.
        /// </summary>
        static List<ProcessorParameterDefinition> processorParameterDefinitions;
        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The first text." });
                }

                return processorParameterDefinitions;
            }
        }

        /// <summary>
        /// With plugin code "AB" and value "12" the result is "AB12".
        /// </summary>
        public override object Execute()
        {
            var sb = new StringBuilder();
            // Each value is appended through its own ToString, so numbers take the current
            // culture's format. When every parameter is null, the result is an empty string rather
            // than null.
            foreach (var value in ParameterValues)
            {
                if (value != null)
                {
                    sb.Append(value);
                }
            }
            return sb.ToString();
        }
    }
}
