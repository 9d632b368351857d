/*
 * Replaces every occurrence of one text with another inside a value, as the REPLACE ALL mapping
 * function. Execute reads exactly three positional parameter values and turns each non-null one
 * into text with string.Format. A null value returns null, while a null search text or a null
 * replacement text is tolerated.
 */
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [Language.Objects.Attributes.LanguageDisplayName("REPLACE ALL")]
    public class ReplaceAllProcessor : BaseProcessor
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
                // The definitions are built on the first read, and the same static list is then
                // returned for every instance of this processor.
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to process." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "toReplace", Description = "The string to replace." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "replaceWith", Description = "The string to replace with." });
                }

                return processorParameterDefinitions;
            }
        }


        public override object Execute()
        {
            string returnString = null;

            if (this.ParameterValues[0] == null)
                return null;
            else
                returnString = string.Format("{0}", ParameterValues[0]);


            string toReplace = null;
            string replaceWith = null;

            if (ParameterValues[1] != null)
                toReplace = string.Format("{0}", ParameterValues[1]);

            // A null replacement becomes empty, so the matches are deleted: value "a-b-c",
            // toReplace "-" and replaceWith null give "abc".
            if (ParameterValues[2] != null)
                replaceWith = string.Format("{0}", ParameterValues[2]);
            else
                replaceWith = string.Empty;

            // String.Replace throws on an empty search string, so a null or empty toReplace
            // returns the value text unchanged; the match itself is ordinal and case-sensitive.
            if (!string.IsNullOrEmpty(toReplace))
                returnString = returnString.Replace(toReplace, replaceWith);

            return returnString;

        }
    }
}
