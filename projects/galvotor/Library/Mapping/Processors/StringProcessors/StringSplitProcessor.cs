/*
 * Splits a value's text on a separator string and returns the element at a zero-based index,
 * giving null instead of throwing when the count of values is not three, any value is null, or the
 * index is out of range or cannot be converted.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDescription("Returns a specific element from a string delimited by a separator. The element is specified by the index starting at 0 for the first element.")]
    [LanguageDisplayName("StringSplit")]
    public class StringSplitProcessor : BaseProcessor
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
                if (processorParameterDefinitions == null)
                {
                    processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "value", Description = "The string to process." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "separator", Description = "The separator used to start the split." });
                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "index", Description = "The index of the element to return." });
                }

                return processorParameterDefinitions;
            }
        }




        public override object Execute()
        {
            // The count is checked before indexing, so fewer than three values return null here
            // rather than failing on the index access.
            if (this.ParameterValues.Count == 3 
                && ParameterValues[0] != null 
                && ParameterValues[1] != null 
                && ParameterValues[2] != null)
            {
                string value = ParameterValues[0].ToString();

                // The separator is matched as a whole string, not per character, so "::" splits
                // "a::b" into two parts.
                string separator = ParameterValues[1].ToString();

                // A fractional index is rounded to the nearest integer, with ties going to the
                // even number, so 1.5 and 2.5 both select element 2.
                try
                {
                    // The index is converted, so any integral, decimal or numeric text value passes.
                    // A value that cannot be converted throws, which the catch turns into null.
                    int index = Convert.ToInt32(ParameterValues[2]);


                    // StringSplitOptions.None keeps empty entries, so "a;;c" split on ";" gives
                    // "a", "" and "c", and index 1 returns an empty string.
                    string[] splittedValue = value.Split(new string[] { separator }, StringSplitOptions.None);

                    // Example: "a;b;c" with ";" and 1 returns "b", and with 3 returns null. A
                    // negative index passes this check, the array access throws
                    // IndexOutOfRangeException, and the catch returns null.
                    if (index < splittedValue.Count())
                        return splittedValue[index];
                    else
                        return null;
                }
                catch (Exception)
                {
                    return null;
                }

            }
            else
                return null;

        }
    }
}
