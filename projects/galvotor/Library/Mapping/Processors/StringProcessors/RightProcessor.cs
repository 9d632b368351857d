/*
 * Returns the last N characters of a value's text, with N read from the second parameter, giving
 * null for a null value and the whole text when N is at least its length.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDisplayName("RIGHT")]
    [LanguageDescription("Returns a String containing a specified number of characters from the right side of a string.")]
    public class RightProcessor : BaseProcessor
    {
        public override int MinAmountOfParameters
        {
            get { return 2; }
        }

        public override int MaxAmountOfParameters
        {
            get { return 2; }
        }

        /// <summary>
        /// Built on the first read of ProcessorParameterDefinitions and then shared by every
        /// instance of this processor.
        /// </summary>
        static List<ProcessorParameterDefinition> processorParameterDefinitions;
        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to process." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "numberOfChars", Description = "The number of characters to extract from the value." });
                }

                return processorParameterDefinitions;
            }
        }

        public override object Execute()
        {
            if (this.ParameterValues[0] != null)
            {
                string returnValue = this.ParameterValues[0].ToString();

                // Convert.ToInt32 with the invariant culture accepts numbers or numeric text, and
                // a null count converts to 0, which yields an empty string for any non-empty
                // value.
                int length = Convert.ToInt32(this.ParameterValues[1], CultureInfo.InvariantCulture);

                // Example: "abcdef" with 2 takes Substring(4, 2) and returns "ef"; with 6 or 10
                // the length check fails and "abcdef" is returned as is. A negative count passes
                // the check, and Substring throws ArgumentOutOfRangeException.
                if (string.IsNullOrEmpty(returnValue))
                    returnValue = string.Empty;
                else if (returnValue.Length > length)
                    returnValue = returnValue.Substring(returnValue.Length - length, length);

                return returnValue;
            }
            else
                return null;

        }
    }
}
