using galvotor.Library.Mapping;
using galvotor.Library.Mapping.Helpers;
using galvotor.Library.TabularData.Objects;
using System;

namespace galvotor.Library.TabularData.Evaluators
{
    /// <summary>
    /// Follows the rows pushed to it and collects the documents its template describes: a row
    /// the start predicate accepts opens a document (completing an open one), the end predicate
    /// closes it; without an end predicate a document is its start row. A completed document
    /// gets its fields and is handed out through DocumentComplete.
    /// </summary>
    public class TabularDataTemplateEvaluator
    {
        private readonly TabularDataTemplate tabularDataTemplate;
        private readonly int maxBufferSize;
        private TabularDataDocument openDocument;

        public TabularDataTemplateEvaluator(TabularDataTemplate tabularDataTemplate, int maxBufferSize)
        {
            this.tabularDataTemplate = tabularDataTemplate ?? throw new ArgumentNullException(nameof(tabularDataTemplate));
            this.maxBufferSize = maxBufferSize;
        }

        public event EventHandler<DocumentEventArgs> DocumentComplete;

        /// <summary>
        /// True when the row starts a document or belongs to the open one.
        /// </summary>
        public bool AcceptRow(TabularDataRow row)
        {
            return openDocument != null || IsTrue(tabularDataTemplate.StartPredicate, row);
        }

        /// <summary>
        /// Takes the next row; rowNumber becomes its absolute row number.
        /// </summary>
        public void PushRow(TabularDataRow row, TabularDataDocument parentDocument, int rowNumber)
        {
            row.AbsoluteRowNumber = rowNumber;
            Evaluate(row, parentDocument);
        }

        /// <summary>
        /// Takes the next row, which carries its absolute row number.
        /// </summary>
        public void Evaluate(TabularDataRow row)
        {
            Evaluate(row, null);
        }

        /// <summary>
        /// Completes the open document, if any: the table has no more rows.
        /// </summary>
        public void EvaluateEndOfTable()
        {
            if (openDocument != null)
            {
                CompleteDocument();
            }
        }

        private void Evaluate(TabularDataRow row, TabularDataDocument parentDocument)
        {
            if (IsTrue(tabularDataTemplate.StartPredicate, row))
            {
                if (openDocument != null)
                {
                    CompleteDocument();
                }
                openDocument = new TabularDataDocument(tabularDataTemplate);
                parentDocument?.Documents.Add(openDocument);
            }
            else if (openDocument == null)
            {
                return;
            }

            openDocument.Rows.Add(row);
            if (maxBufferSize > 0 && openDocument.Rows.Count > maxBufferSize)
            {
                openDocument.Rows.RemoveAt(0);
            }

            if (tabularDataTemplate.EndPredicate == null || IsTrue(tabularDataTemplate.EndPredicate, row))
            {
                CompleteDocument();
            }
        }

        private void CompleteDocument()
        {
            var document = openDocument;
            openDocument = null;

            document.DataFields.AddRange(DataFieldEvaluator.EvaluateDataFields(tabularDataTemplate, document));
            DocumentComplete?.Invoke(this, new DocumentEventArgs(document));
        }

        /// <summary>
        /// A predicate is evaluated with the row as the current row; no predicate is true.
        /// </summary>
        private static bool IsTrue(MappingObject predicate, TabularDataRow row)
        {
            if (predicate == null)
            {
                return true;
            }

            var context = new EvaluationContext();
            context.TabularDataRows.Add(row);
            context.AbsoluteRowNumberStart = row.AbsoluteRowNumber;
            context.CurrentRow = row;

            var value = MapperHelper.GetSourceValueFromMappingObject<object>(null, predicate, null, null, null, null, null, context.EvaluateProcessor)?.Value;
            return value != null && Convert.ToBoolean(value);
        }
    }
}
