/*
 * Converts a single value's text to upper case with the current culture's rules, returning null
 * for a null value.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;


namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDescription("Converts a string to Upper")]
    [LanguageDisplayName("ToUpper")]
    public class ToUpperProcessor : BaseProcessor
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
                // The definitions list is static, built on the first read and then shared by every
                // instance.
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to convert." });
                }

                return processorParameterDefinitions;
            }
        }


        public override object Execute()
        {
            // Execute checks the count itself and throws for any number of values other than one,
            // before it looks at the value.
            if (this.ParameterValues.Count == 1)
            {
                // Non-string values are converted with ToString first, so 12 returns "12", and a
                // null value returns null rather than an empty string.
                if (this.ParameterValues[0] != null)
                    return this.ParameterValues[0].ToString().ToUpper();
                else
                    return null;
            }
            else
                throw new Exception("Only one parameter must be set");
        }

    }
}
