/*
 * Lazily produces one DataField per field expression of a definition, each value computed by
 * GetMappedValue against a context built from the caller's rows and start number.
 */
using galvotor.Library.TabularData.Context;
using galvotor.Library.TabularData.Objects;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Evaluators
{
    public partial class DataFieldEvaluator
    {
        public IEnumerable<DataField> Evaluate(TabularDataDefinition dataFieldDefinition, ITabularDataContext tabularDataContext)
        {
            // Only the rows and AbsoluteRowNumberStart are carried over; CurrentRow of the
            // incoming context is not set on the new context.
            var context = new EvaluationContext()
            {
                TabularDataRows = tabularDataContext.TabularDataRows,
                AbsoluteRowNumberStart = tabularDataContext.AbsoluteRowNumberStart
            };

            foreach (var expression in dataFieldDefinition.DataFieldExpressions)
            {
                yield return new DataField()
                {
                    Path = expression.Path,
                    Value = GetMappedValue(expression.Expression, context)
                };
            }
        }
    }
}
