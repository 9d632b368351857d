/*
 * Finds a row in the context's TabularDataRows and returns its AbsoluteRowNumber, or -1 when none
 * matches. Execute reads an optional direction, and ExecuteWithDirection maps it to one of six
 * finders. Each finder fills a small context object with this processor and the first parameter as
 * an int, then passes that object's Matches method as the predicate to List.Find or List.FindLast.
 * Find returns the first match from the start of the list and FindLast the last, and both return
 * null when nothing matches.
 */
using System;
using galvotor.Library.Mapping.Processors;
using galvotor.Library.TabularData.Objects;
using galvotor.Library.TabularData.Processors;

namespace galvotor.Library.TabularData.Processors
{
    public partial class FindFirstAbsoluteRowNumberColumnValueEqualsProcessor : BaseTabularDataContextProcessor
    {
        /// <summary>
        /// Takes two or three parameters: a column ordinal, a value, and an optional direction code.
        /// </summary>
        public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor() : base(2, 3, new ProcessorParameterDefinition[] { new ProcessorParameterDefinition() { Name = "column", Description = "The ordinal of the column, counting from 0." }, new ProcessorParameterDefinition() { Name = "value", Description = "Value" }, new ProcessorParameterDefinition() { Name = "direction", Description = "1 = current to start (default); 2 = current to end; 3 = start to end" } })
        {
            
        }

        public override object Execute()
        {
            TabularDataRow row = null;

            // With fewer than two parameter values no search runs, and -1 is returned.
            if (this.ParameterValues.Count >= 2)
            {
                // Convert.ToInt32 accepts numbers or numeric strings; a value it cannot convert
                // throws.
                var direction = this.ParameterValues.Count == 3 ? Convert.ToInt32(this.ParameterValues[2]) : 1;
                row = this.ExecuteWithDirection(direction);
            }

            if (row == null)
            {
                return -1;
            }

            return row.AbsoluteRowNumber;
        }

        private TabularDataRow ExecuteWithDirection(int direction)
        {
            // Positive codes search with Find and negative codes with FindLast. The codes 1 and
            // -1, and any unlisted value such as 0 or 4, use the Swapped contexts; 2 and -2 use
            // Right; 3 and -3 use Left.
            switch (direction)
            {
                case -3: return this.FindLastLeft();
                case -2: return this.FindLastRight();
                case -1: return this.FindLastSwapped();
                case 1: return this.FindFirstSwapped();
                case 2: return this.FindFirstRight();
                case 3: return this.FindFirstLeft();
                default: return this.FindFirstSwapped();
            }
        }

        private TabularDataRow FindFirstLeft()
        {
            var context = new FindFirstLeftContext();
            context.Processor = this;
            // The first parameter is stored as an int in RowNumber. A bad string throws
            // FormatException, and a value that is not IConvertible throws InvalidCastException.
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            return this.TabularDataContext.TabularDataRows.Find(context.Matches);
        }

        private TabularDataRow FindFirstRight()
        {
            var context = new FindFirstRightContext();
            context.Processor = this;
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            return this.TabularDataContext.TabularDataRows.Find(context.Matches);
        }

        private TabularDataRow FindFirstSwapped()
        {
            var context = new FindFirstSwappedContext();
            context.Processor = this;
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            return this.TabularDataContext.TabularDataRows.Find(context.Matches);
        }

        private TabularDataRow FindLastLeft()
        {
            var context = new FindLastLeftContext();
            context.Processor = this;
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            // FindLast scans from the end, so when two rows match, the later one is returned.
            return this.TabularDataContext.TabularDataRows.FindLast(context.Matches);
        }

        private TabularDataRow FindLastRight()
        {
            var context = new FindLastRightContext();
            context.Processor = this;
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            return this.TabularDataContext.TabularDataRows.FindLast(context.Matches);
        }

        private TabularDataRow FindLastSwapped()
        {
            var context = new FindLastSwappedContext();
            context.Processor = this;
            context.RowNumber = Convert.ToInt32(this.ParameterValues[0]);
            return this.TabularDataContext.TabularDataRows.FindLast(context.Matches);
        }

        private sealed partial class FindFirstLeftContext
        {
            /// <summary>
            /// Set by the finder to this processor before the predicate runs.
            /// </summary>
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
            /// <summary>
            /// Holds the first parameter, converted to int by the finder.
            /// </summary>
            public int RowNumber;
        }

        private sealed partial class FindFirstRightContext
        {
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
            public int RowNumber;
        }

        private sealed partial class FindFirstSwappedContext
        {
            public int RowNumber;
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
        }

        private sealed partial class FindLastRightContext
        {
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
            public int RowNumber;
        }

        private sealed partial class FindLastLeftContext
        {
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
            public int RowNumber;
        }

        private sealed partial class FindLastSwappedContext
        {
            public int RowNumber;
            public FindFirstAbsoluteRowNumberColumnValueEqualsProcessor Processor;
        }
    }
}
