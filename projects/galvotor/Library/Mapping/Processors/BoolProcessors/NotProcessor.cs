/*
 * Negates a single boolean input, passes null through and throws for any other type. The
 * definition list is built on first access and kept in a static field, so all instances share one
 * list. The default base constructor is used, so the count limits come only from the overrides
 * here.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors.BoolProcessors
{
    [LanguageDisplayName("NOT")]
    public class NotProcessor : BaseProcessor
    {
        public NotProcessor()
        {
        }

        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                // Filled only once; later reads of any instance return the same list object.
                if (_processorParameterDefinitions == null)
                {
                    _processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    ProcessorParameterDefinition pPD;

                    // ParameterName1
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "parameterName1";
                    pPD.Description = "A sample description.";
                    _processorParameterDefinitions.Add(pPD);
                }

                return _processorParameterDefinitions;
            }
        }

        /// <summary>
        /// Fixed at one input; Execute reads index 0, so ParameterValues must hold at least one
        /// entry.
        /// </summary>
        public override int MinAmountOfParameters => 1;

        public override int MaxAmountOfParameters => 1;

        private static List<ProcessorParameterDefinition> _processorParameterDefinitions;

        public override object Execute()
        {
            if (ParameterValues[0] != null)
            {
                // Compares exact runtime types. A boxed bool passes, but a string such as "true"
                // reaches the throw below.
                if (ParameterValues[0].GetType() == typeof(bool))
                {
                    return !((bool)ParameterValues[0]);
                }
                else
                {
                    throw new Exception("NotProcessor: The input parameter is not a bool.");
                }
            }

            // A null input gives a null result rather than an exception.
            return null;
        }
    }
}
