/*
 * Null-coalescing step with exactly two inputs: passing two definitions to the base constructor
 * sets both the minimum and maximum count to two. The second is marked lazily evaluated, so
 * Execute reads it as a Func<object> and calls it only when needed.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    /// <summary>
    /// Returns the first input unless it is null; the fallback delegate runs only in that case.
    /// </summary>
    [LanguageDisplayName("if null")]
    public class IfNullProcessor : BaseProcessor
    {
        public IfNullProcessor()
            :
            base(new ProcessorParameterDefinition[] {
                new ProcessorParameterDefinition() {
                    Name="TestValue",
                    Description="This parameter will get checked for null in runtime." },
                new ProcessorParameterDefinition() {
                    Name="OtherValue",
                    Description="This parameter will get returned in runtime when the first value is null.",
                    IsLazyEvaluated=true }
            })
        {
        }

        public override object Execute()
        {
            // Only null triggers the fallback; an empty string, zero or false is returned as is.
            if (ParameterValues[0] == null)
            {
                // Throws InvalidCastException if the second value is not a Func<object>.
                return this.GetLazyEvaluatedParameterValue(1);
            }
            else
            {
                return ParameterValues[0];
            }
        }
    }
}
