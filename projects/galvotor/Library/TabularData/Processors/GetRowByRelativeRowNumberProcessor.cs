/*
 * Returns the row a given distance from the context's current row, or null when there is no
 * current row, no rows, or the target falls outside the list.
 */
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;
using System;
using System.Linq;

namespace galvotor.Library.TabularData.Processors
{
    public class GetRowByRelativeRowNumberProcessor : BaseTabularDataContextProcessor
    {
        public GetRowByRelativeRowNumberProcessor() : base(new ProcessorParameterDefinition[] { new ProcessorParameterDefinition() { Name = "relative row number", Description = "Relative row number, for example -1 or +3 to access the row -1 or 3 rows from the current one" } })
        {

        }

        public override object Execute()
        {
            var currentAbs = this.TabularDataContext.AbsoluteRowNumberStart;

            // A start of -1 means there is no current row to count from.
            if (currentAbs == -1)
            {
                return null;
            }

            if (this.TabularDataContext.TabularDataRows.Count == 0)
            {
                return null;
            }

            var zeroAbs = this.TabularDataContext.TabularDataRows[0].AbsoluteRowNumber;
            var current = currentAbs - zeroAbs;
            var relative = (int)this.ParameterValues[0];
            // For example, with the first row numbered 10, AbsoluteRowNumberStart 12 and parameter
            // -1: current is 2, index is 1, and the row numbered 11 is returned. Rows must be
            // contiguous and ascending, and the parameter must be a boxed int.
            var index = current + relative;

            if (index < 0 || index >= this.TabularDataContext.TabularDataRows.Count)
            {
                return null;
            }

            return this.TabularDataContext.TabularDataRows[index];
        }
    }
}
