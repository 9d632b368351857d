/*
 * Maps a single value to a sign symbol, "x" for null and otherwise "+", "-" or "0" by comparing it
 * with zero in GetSign, which uses dynamic binding so any type with numeric comparisons to an int
 * works.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDescription("Returns a string symbol that indicates the sign of a number. The symbol will be '-' if less than zero, '+' is larger than zero, '0' is equal to zero, 'x' if null ")]
    [LanguageDisplayName("SignSymbolProcessor")]
    public class SignSymbolProcessor : BaseProcessor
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

                    processorParameterDefinitions.Add(new ProcessorParameterDefinition { Name = "number to evaluate", Description = "The number to evaluate." });
                }

                return processorParameterDefinitions;
            }
        }

        public override object Execute()
        {
            return this.GetSign(ParameterValues[0]);
        }



        /// <summary>
        /// The comparisons are bound at run time, so a value with no comparison operator against an
        /// int, such as a string, throws a RuntimeBinderException instead of returning a symbol.
        /// </summary>
        private string GetSign(dynamic numberObj)
        {
            if (numberObj == null)
                return "x";

            if (numberObj > 0)
                return "+";

            if (numberObj < 0)
                return "-";

            if (numberObj == 0)
                return "0";

            // This is reached only when all three comparisons are false, for example with
            // double.NaN.
            throw new Exception("SignSymbolProcessor error");

        }
    }
}
