using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Context;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.TabularData.Evaluators
{
    /// <summary>
    /// The rows a field expression is evaluated against; processors that need rows get this
    /// context before they run. CurrentRow is the row at AbsoluteRowNumberStart (-1: none).
    /// </summary>
    public class EvaluationContext : ITabularDataContext
    {
        private List<TabularDataRow> tabularDataRows = new List<TabularDataRow>();
        private TabularDataRow currentRow;

        public EvaluationContext()
        {
            AbsoluteRowNumberStart = -1;
        }

        /// <summary>
        /// The rows of the document; its first row is the current one.
        /// </summary>
        public EvaluationContext(TabularDataDocument document)
        {
            TabularDataRows = document.Rows;
            AbsoluteRowNumberStart = document.Rows.Count > 0 ? document.Rows[0].AbsoluteRowNumber : -1;
        }

        public List<TabularDataRow> TabularDataRows
        {
            get => tabularDataRows;
            set => tabularDataRows = value ?? new List<TabularDataRow>();
        }

        public int AbsoluteRowNumberStart { get; set; }

        public TabularDataRow CurrentRow
        {
            get => currentRow ?? TabularDataRows.FirstOrDefault(x => x.AbsoluteRowNumber == AbsoluteRowNumberStart);
            set => currentRow = value;
        }

        /// <summary>
        /// Runs the processor against these rows.
        /// </summary>
        public object EvaluateProcessor(IProcessor processor)
        {
            if (processor is ITabularDataContextProcessor tabularDataContextProcessor)
            {
                tabularDataContextProcessor.TabularDataContext = this;
            }
            return processor.Execute();
        }
    }
}
