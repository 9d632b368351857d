/*
 * Returns the context row whose absolute row number equals the parameter, or null when the list is
 * empty or the number falls outside it.
 */
using System;
using System.Linq;
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;

namespace galvotor.Library.TabularData.Processors
{
    public class GetRowByAbsoluteRowNumberProcessor : BaseTabularDataContextProcessor
    {
        public GetRowByAbsoluteRowNumberProcessor() : base(new ProcessorParameterDefinition[] { new ProcessorParameterDefinition() { Name = "absolute row number", Description = "Result of the TEMPLATE_EVAL.RowNumber token or of the RowNumber function." } })
        {
            
        }

        public override object Execute()
        {
            if (this.TabularDataContext.TabularDataRows.Count == 0)
            {
                return null;
            }

            // The index is the offset from the first row's number, so rows must be stored in order
            // without gaps: a first row of 10 and a parameter of 13 give index 3. The cast
            // requires a boxed int.
            var index = (int)this.ParameterValues[0] - this.TabularDataContext.TabularDataRows[0].AbsoluteRowNumber;

            if (index < 0 || index >= this.TabularDataContext.TabularDataRows.Count)
            {
                return null;
            }

            return this.TabularDataContext.TabularDataRows[index];
        }
    }
}
