/*
 * Computes a logical OR over two to 99 inputs and reads each later input only while the result is
 * still false.
 */
using System;

namespace galvotor.Library.Mapping.Processors.BoolProcessors
{
    public class OrProcessor : BaseProcessor
    {
        public OrProcessor()
            :
            base(2, 99)
        {
        }

        /// <summary>
        /// No definitions are stored, so each one is built on request. Input 0 is read directly,
        /// and every later input is a lazy delegate.
        /// </summary>
        protected override ProcessorParameterDefinition GetProcessorParameterDefinition(int index)
        {
            return new ProcessorParameterDefinition
            {
                Name = $"Input bool source {index + 1}",
                Description = "Connects outputs of other processors as input sources for the OR operator.",
                IsLazyEvaluated = index != 0
            };
        }

        public override object Execute()
        {
            // Starting at false makes an empty value list return false.
            bool? returnValue = false;

            for (int i = 0; i < ParameterValues.Count; i++)
            {
                // Convert.ToBoolean turns a null value into false.
                returnValue = Convert.ToBoolean(
                    i == 0
                        ? ParameterValues[i] // Should be bool on index 0
                        : GetLazyEvaluatedParameterValue(i)
                    );

                // Stopping here means that for inputs false, true and a third delegate, the third
                // delegate never runs.
                if (returnValue == true)
                {
                    break;
                }
            }

            return returnValue;
        }
    }
}
