/*
 * Computes a logical AND over two to 99 inputs and reads each later input only while the result is
 * still true.
 */
using System;

namespace galvotor.Library.Mapping.Processors.BoolProcessors
{
    public class AndProcessor : BaseProcessor
    {
        public AndProcessor()
            :
            base(2, 99)
        {
        }

        /// <summary>
        /// No definitions are stored, so each one is built on request from its index. Only the
        /// first input is read directly; all the others are lazy delegates.
        /// </summary>
        protected override ProcessorParameterDefinition GetProcessorParameterDefinition(int index)
        {
            return new ProcessorParameterDefinition
            {
                Name = $"Input bool source {index + 1}",
                Description = "Connects outputs of other processors as input sources for the AND operator.",
                IsLazyEvaluated = index != 0
            };
        }

        public override object Execute()
        {
            // Starting at true makes an empty value list return true.
            bool? returnValue = true;

            for (int i = 0; i < ParameterValues.Count; i++)
            {
                // Convert.ToBoolean turns null into false.
                returnValue = Convert.ToBoolean(
                    i == 0
                        ? ParameterValues[i] // Should be bool on index 0
                        : GetLazyEvaluatedParameterValue(i)
                    );

                // Stopping here means that for inputs true, false and a third delegate, the third
                // delegate never runs.
                if (returnValue == false)
                {
                    break;
                }
            }

            return returnValue;
        }
    }
}
