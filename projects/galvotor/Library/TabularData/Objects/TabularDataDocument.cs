using System;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// The rows one template found for one object, with the fields computed from them and the
    /// documents of child templates.
    /// </summary>
    public class TabularDataDocument
    {
        private readonly List<TabularDataRow> rows = new List<TabularDataRow>();
        private readonly List<DataField> dataFields = new List<DataField>();
        private readonly List<TabularDataDocument> documents = new List<TabularDataDocument>();

        public TabularDataDocument(TabularDataTemplate tabularDataTemplate)
        {
            TabularDataTemplate = tabularDataTemplate;
        }

        public TabularDataTemplate TabularDataTemplate { get; }

        /// <summary>
        /// The type of the object the document is turned into.
        /// </summary>
        public Type DataType { get; set; }

        public List<TabularDataRow> Rows => rows;

        public List<DataField> DataFields => dataFields;

        public List<TabularDataDocument> Documents => documents;
    }
}
