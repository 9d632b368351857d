/*
 * Chooses between two lazily evaluated values by whether the first input is null or renders as
 * whitespace through ToString. Only the selected delegate runs. The three definitions fix the
 * parameter count at three.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    [LanguageDisplayName("if null or whitespace then else")]
    public class IfNullOrWhiteSpaceThenElseProcessor : BaseProcessor
    {
        public IfNullOrWhiteSpaceThenElseProcessor()
            :
            base(new ProcessorParameterDefinition[] {
                new ProcessorParameterDefinition() {
                    Name="Input object",
                    Description="The object that should be true, not null or not be empty to put it through to the output parameter." },
                new ProcessorParameterDefinition() {
                    Name="Values if null or whitespace",
                    Description="Values that need to be computed if the first input is null or whitespace.",
                    IsLazyEvaluated=true },
                new ProcessorParameterDefinition() {
                    Name="Values else",
                    Description="Values that need to be computed if the first input is NOT null or whitespace.",
                    IsLazyEvaluated=true }
            })
        {
        }

        public override object Execute()
        {
            // Any object type is accepted because it is tested through ToString. For example, "  "
            // selects index 1, while the number 0 gives "0" and selects index 2. A ToString that
            // returns null also selects index 1.
            if (ParameterValues[0] == null || String.IsNullOrWhiteSpace(ParameterValues[0].ToString()))
            {
                return this.GetLazyEvaluatedParameterValue(1);
            }
            else
            {
                // Only the delegate at index 2 runs here; the one at index 1 stays unevaluated.
                return this.GetLazyEvaluatedParameterValue(2);
            }
        }
    }
}
