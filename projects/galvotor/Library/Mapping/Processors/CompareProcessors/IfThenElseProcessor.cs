/*
 * Chooses between two lazily evaluated values by a boolean clause. When the clause is a bool, only
 * the delegate for the selected branch runs. The three definitions fix the parameter count at
 * three. A null clause, or a clause of any other type, throws instead of being converted.
 */
using galvotor.Library.Language.Objects.Attributes;
using System;

namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    [LanguageDisplayName("if then else")]
    public class IfThenElseProcessor : BaseProcessor
    {
        public IfThenElseProcessor()
            :
            base(new ProcessorParameterDefinition[] {
                new ProcessorParameterDefinition() {
                    Name="Input clause",
                    Description="The clause that is checked in runtime. It needs to be a bool or convertable to bool." },
                new ProcessorParameterDefinition() {
                    Name="Values if true",
                    Description="Values that need to be computed if the input clause is fulfilled.",
                    IsLazyEvaluated=true },
                new ProcessorParameterDefinition() {
                    Name="Values if false",
                    Description="Values that need to be computed if the input clause is not fulfilled.",
                    IsLazyEvaluated=true }
            })
        {
        }

        public override object Execute()
        {
            // Declared dynamic so the type tests and the comparison with true are resolved at
            // runtime.
            dynamic p1 = ParameterValues[0];

            if (p1 == null)
            {
                // The message is built by invoking both lazy delegates, so both branches run, with
                // any side effects, before the exception is thrown.
                throw new Exception($"The input clause for this processor is null but this should not be possible.\nThe processor uses the following values:\n1. True value: {GetLazyEvaluatedParameterValue(1)}\n2. False value: {GetLazyEvaluatedParameterValue(2)}");
            }
            else if (p1 is bool || p1 is bool?)
            {
                // We cannot use implicit casts as it might be nullable.
                return (p1 == true) // We avoid null warning by this.
                    ? GetLazyEvaluatedParameterValue(1)
                    : GetLazyEvaluatedParameterValue(2);
            }
            else
            {
                // Reached for any non-bool clause: int 1 or the string "true" both end up here and
                // are not treated as true. Building this message also runs both lazy delegates.
                throw new Exception($"The input clause could not be interpreted. The input value was casted to type {$"{p1.GetType().Name}"}. This function does not accept boolean castable types for the input clause. Only the bool type is accepted.\n\nThe processor uses the following values:\n1. True value: {$"{GetLazyEvaluatedParameterValue(1)}"}\n2. False value: {$"{GetLazyEvaluatedParameterValue(2)}"}");
            }
        }
    }
}
