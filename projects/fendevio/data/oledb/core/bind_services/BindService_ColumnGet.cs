/*
 * Defines the abstract base for services that read one bound column out of a row buffer. A derived
 * service supplies the accessor binding through CreateBinding and an empty value holder through
 * CreateDBValue. ReadFromBuffer then decodes the bytes at pData into that holder, returning the
 * column status and any errors through out parameters instead of throwing. The static helpers turn
 * a bad length or status into an OleDbException and append it to the caller's error value.
 */
using System;

using fendevio.lib.oledb;

using fendevio.data.oledb.core.dbvalues;
using DBSTATUS = fendevio.lib.oledb.DBSTATUS;
using fendevio.lib.interop;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.bind_services
{
    /// <summary>
    /// Covers a reading of all column content values.
    /// </summary>
    internal abstract class BindService_ColumnGet : BindService
    {
        /// <summary>
        /// Per-read context passed by value into ReadFromBuffer; it carries the COM API provider
        /// that derived readers use, for example to lock SAFEARRAY data.
        /// </summary>
        public struct tagReadFromBufferCtx                  //Context to read from buffer.
        {
            public readonly IComApiProvider ComApiProvider;

            public tagReadFromBufferCtx(
                IComApiProvider comApiProvider)
            {
                ComApiProvider = comApiProvider;
            }
        }

        public abstract Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo);
        public abstract Core_DBValue CreateDBValue();
        public abstract void ReadFromBuffer(
            tagReadFromBufferCtx            Ctx,
            Core_ColumnInfo                 ColumnInfo,
            Core_Binding                    Binding,
            nint                            pData,
            Core_DBValue                    DBValue,
            out DBSTATUS                    outStatus,
            out OleDbException              outErrors);

        /// <summary>
        /// Records that the length the provider wrote differs from the length the binding expects.
        /// Message arguments are pushed as ordinal, column name, binding type, actual length, then
        /// cbMaxLen.
        /// </summary>
        protected static void Helper__ProcessWrongColumnBindingLength(
            ref OleDbException              Errors,
            Core_ColumnInfo                 ColumnInfo,
            Core_Binding                    Binding,
            nuint                           DataLength)
        {
            OleDbException e = new OleDbException(
                HResultCode.E_FAIL,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.column_vread_err__got_wrong_len_of_data_5);

            e.push(Binding.iOrdinal)
                .push(ColumnInfo.m_Name)
                .push(Binding.Type)
                .push(DataLength)
                .push(Binding.cbMaxLen);

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// Records a column status that the reader cannot accept. Arguments are ordinal, column
        /// name, binding type, cbMaxLen and the status itself.
        /// </summary>
        protected static void Helper__ProcessColumnBindingError(
            ref OleDbException              Errors,
            Core_ColumnInfo                 ColumnInfo,
            Core_Binding                    Binding,
            DBSTATUS                        DataStatus)
        {
            OleDbException e = new OleDbException(
               HResultCode.E_FAIL,
               ErrSourceID.OleDbDataReader,
               ErrMessageID.column_vread_err__got_wrong_status_of_data_5);

            e.push(Binding.iOrdinal)
                .push(ColumnInfo.m_Name)
                .push(Binding.Type)
                .push(Binding.cbMaxLen)
                .push(DataStatus);

            OleDbException.Append(ref Errors, e);
        }

        /// <summary>
        /// The compiler drops calls to this method unless DEBUG is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        protected void Debug__CheckBinding(Core_Binding Binding)
        {
        }
    }
}
