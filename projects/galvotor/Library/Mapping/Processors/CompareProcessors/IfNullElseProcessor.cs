/*
 * Chooses between two lazily evaluated values by whether the first input is null. Only the
 * selected delegate runs. The three definitions fix the processor at three parameters.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    [LanguageDisplayName("if null else")]
    public class IfNullElseProcessor : BaseProcessor
    {
        public IfNullElseProcessor()
            :
            base(new ProcessorParameterDefinition[] {
                new ProcessorParameterDefinition() {
                    Name="Input object",
                    Description="The object that should be true or not null to put it through to the output parameter." },
                new ProcessorParameterDefinition() {
                    Name="Values if null",
                    Description="Values that need to be computed if the first input is null.",
                    IsLazyEvaluated=true },
                new ProcessorParameterDefinition() {
                    Name="Values else",
                    Description="Values that need to be computed if the first input is NOT null.",
                    IsLazyEvaluated=true }
            })
        {
        }

        public override object Execute()
        {
            // Only null is tested, so false, 0 or an empty string all select the else value at
            // index 2.
            if (ParameterValues[0] == null)
            {
                // The delegate at index 2 is not invoked on this path, so its side effects do not
                // happen.
                return this.GetLazyEvaluatedParameterValue(1);
            }
            else
            {
                return this.GetLazyEvaluatedParameterValue(2);
            }
        }
    }
}
