/*
 * Event data holding one TabularDataDocument, exposed through the read-only Document property.
 */
using galvotor.Library.TabularData.Objects;
using System;

namespace galvotor.Library.TabularData.Evaluators
{
    public class DocumentEventArgs : System.EventArgs
    {
        private TabularDataDocument _document;

        public DocumentEventArgs(TabularDataDocument document)
        {
            _document = document;
        }

        public TabularDataDocument Document
        {
            get { return _document; }
        }
    }
}
