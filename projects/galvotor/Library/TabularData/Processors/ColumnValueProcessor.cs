using System;
using galvotor.Library.Mapping.Processors;

namespace galvotor.Library.TabularData.Processors
{
    /// <summary>
    /// The value of a column (by ordinal) of the current row; null when there is no current row
    /// or the row has no such column.
    /// </summary>
    public class ColumnValueProcessor : BaseTabularDataContextProcessor
    {
        public ColumnValueProcessor() : base(new ProcessorParameterDefinition[] { new ProcessorParameterDefinition() { Name = "column", Description = "The ordinal of the column, counting from 0." } })
        {
        }

        public override object Execute()
        {
            var row = this.TabularDataContext?.CurrentRow;
            if (row == null || this.ParameterValues[0] == null)
            {
                return null;
            }

            return row.GetColumnValue(Convert.ToInt32(this.ParameterValues[0]));
        }
    }
}
