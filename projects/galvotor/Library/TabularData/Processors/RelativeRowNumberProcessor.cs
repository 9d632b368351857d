/*
 * Gives a row's distance from the context's AbsoluteRowNumberStart, the counterpart of
 * GetRowByRelativeRowNumberProcessor.
 */
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;

namespace galvotor.Library.TabularData.Processors
{
    public class RelativeRowNumberProcessor : BaseTabularDataContextProcessor
    {
        public RelativeRowNumberProcessor() : base(new ProcessorParameterDefinition[] { new ProcessorParameterDefinition() { Name = "row", Description = "Row" } })
        {
            
        }

        public override object Execute()
        {
            // A parameter that is null or not a TabularDataRow gives null.
            var row = this.ParameterValues[0] as TabularDataRow;

            if (row == null)
            {
                return null;
            }

            var start = this.TabularDataContext.AbsoluteRowNumberStart;

            if (start == -1)
            {
                return null;
            }

            // A row numbered 15 with start 12 gives 3; a row before the start gives a negative
            // value.
            return row.AbsoluteRowNumber - start;
        }
    }
}
