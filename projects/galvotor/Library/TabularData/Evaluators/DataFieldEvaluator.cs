/*
 * Evaluates each data field expression of a template against a document. It yields a path and
 * value pair for every expression whose result is not null.
 */
using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Objects;
using System;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Evaluators
{
    public partial class DataFieldEvaluator
    {
        public DataFieldEvaluator()
        {
        }

        public static IEnumerable<DataField> EvaluateDataFields(TabularDataTemplate tabularDataTemplate, TabularDataDocument document)
        {
            EvaluationContext context = new EvaluationContext(document);

            foreach (var dataFieldExpression in tabularDataTemplate.DataFieldExpressions)
            {
                object value = GetMappedValue(dataFieldExpression.Expression, context);

                // Special situations where we would like to deviate from default, return null or don't return field
                if (value == null) continue; // do not return this field

                // Null results were skipped above, so a null value produces no field at all rather
                // than a field holding null.
                DataField dataField = new DataField();
                dataField.Value = value;
                dataField.Path = dataFieldExpression.Path;

                yield return dataField;
            }
        }

        private static object GetMappedValue(MappingObject expression, EvaluationContext context)
        {
            if (expression == null) throw new ArgumentNullException(nameof(expression));

            // Runs the processor chain through the context's EvaluateProcessor. A null mapping
            // result turns into null through ?.
            return MapperHelper.GetSourceValueFromMappingObject<object>(null, expression, null, null, null, null, null, context.EvaluateProcessor)?.Value;
        }
    }
}
