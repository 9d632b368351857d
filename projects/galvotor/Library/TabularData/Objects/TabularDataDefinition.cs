using System;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// Everything the Converter needs to turn the rows of a data connection into objects of
    /// DataType.
    /// </summary>
    public class TabularDataDefinition
    {
        public TabularDataTemplate TabularDataTemplate { get; set; }

        /// <summary>
        /// The type each document is turned into.
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// The most rows a document keeps; 0 keeps all.
        /// </summary>
        public int MaxBufferSize { get; set; }

        /// <summary>
        /// Only tables (sheets, files) of these names are read; null reads all.
        /// </summary>
        public List<string> SpecificTabsToUse { get; set; }

        /// <summary>
        /// A row whose columns of these ordinals are all empty is skipped.
        /// </summary>
        public List<int> ColumnsToCheckForAValue { get; set; }

        public bool AssertAnyTableExists { get; set; }

        /// <summary>
        /// Handed to the data provider, which reads only the rows it matches.
        /// </summary>
        public string RowFilter { get; set; }

        public List<DataFieldExpression> DataFieldExpressions => TabularDataTemplate?.DataFieldExpressions ?? new List<DataFieldExpression>();
    }
}
