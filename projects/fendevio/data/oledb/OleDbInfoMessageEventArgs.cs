/*
 * Event data for informational messages that wraps an OleDbException and forwards the error code,
 * errors, source, message and record access to it. Message text and records are therefore built
 * the same way as for a thrown exception.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.structure;

namespace fendevio.data.oledb
{
    public sealed class OleDbInfoMessageEventArgs : EventArgs, IErrorRecords
    {
        private readonly OleDbException  m_exception;

        internal 
        OleDbInfoMessageEventArgs (OleDbException  exception)
        {
            // Every member dereferences this, so the wrapped exception must not be null.
            m_exception = exception;
        }

        public
        HResultCode
        ErrorCode
        {
            get { return m_exception.ErrorCode; }
        }

        public
        OleDbErrorCollection
        Errors
        {
            get { return m_exception.Errors; }
        }

        public
        string
        Source
        {
            get { return m_exception.Source; }
        }

        public
        string
        Message
        {
            get { return m_exception.Message; }
        }


        public 
        int  
        GetRecordCount()
        {
            return m_exception.GetRecordCount();
        }


        public 
        IErrorRecord 
        GetRecord (int  index)
        {
            return m_exception.GetRecord (index);
        }
    }
}
