/*
 * Exposes a wide-character sequential stream from an OLE DB data item (a column or a parameter) as
 * a TextReader that reads through an internal buffer of 65536 chars. Dangerous_Create builds the
 * reader and registers it as a resource of the opened connection, so the connection can later
 * deactivate it through Core_IResourceController. Each public Peek or Read first enters
 * m_ComponentLifeManager. The matching Implementation__ method then locks the connection's guard,
 * serves chars from the buffer and refills it through Helper__LoadToBuffer, which holds the
 * OleDbConnection try-lock while it calls the stream. An exception while reading clears m_ok, and
 * every later read then fails at once.
 */
using fendevio.data.oledb;
using fendevio.data.oledb.core.bind_services;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_TextReader_For_IBP_SS_WC : Core_TextReader, Core_IResourceController, Structure_IComponentLifeTerminator
    {
        #region private const...
        private const ErrSourceID c_ErrSrcID = ErrSourceID.Core_TextReader_For_IBP_SS_WC;
        /// <summary>
        /// Size of the internal buffer in chars. Read(buffer,offset,count) also uses it as a
        /// threshold: when at least this many chars are still wanted, it skips the buffer and reads
        /// straight into the caller's array.
        /// </summary>
        private const int c_BufferSize = 65536; // 2^16
        #endregion

        #region Public static MsgID's of messages for exceptions/logger messages

        /// <summary>
        /// Message set for a reader over a column value. Pass this or sm_MsgForParamStorage to
        /// Dangerous_Create so that errors are worded for the kind of item being read.
        /// </summary>
        public readonly static tagMsgIDs sm_MsgForColumnStorage = new tagMsgIDs(
            ErrMessageID.column_err__failed_to_read_chars_from_ss_wc__by_reason_4,
            ErrMessageID.column_err__bug_check__incorrect_work_of_storage_object_7,
            ErrMessageID.column_err__invalid_dest_buffer_offset_6,
            ErrMessageID.column_err__invalid_requested_data_block_length_7);


        /// <summary>
        /// Parameter counterpart of sm_MsgForColumnStorage, with its message IDs in the same slot
        /// order.
        /// </summary>
        public readonly static tagMsgIDs sm_MsgForParamStorage = new tagMsgIDs(
            ErrMessageID.param_err__failed_to_read_chars_from_ss_wc__by_reason_4,
            ErrMessageID.param_err__bug_check__incorrect_work_of_storage_object_7,
            ErrMessageID.param_err__invalid_dest_buffer_offset_6,
            ErrMessageID.param_err__invalid_requested_data_block_length_7);

        /// <summary>
        /// Groups the four message IDs the reader raises, in constructor order: a failed stream
        /// read, a stream reporting more chars than requested, a bad destination offset and a bad
        /// count.
        /// </summary>
        public sealed class tagMsgIDs
        {
            public readonly ErrMessageID failed_to_read_chars_from_ss_wc__by_reason_4;
            public readonly ErrMessageID incorrect_work_of_storage_object_7;
            public readonly ErrMessageID invalid_dest_buffer_offset_6;
            public readonly ErrMessageID invalid_requested_data_block_length_7;

            public tagMsgIDs(ErrMessageID msg1_4, ErrMessageID msg2_7, ErrMessageID msg3_6, ErrMessageID msg4_7)
            {
                failed_to_read_chars_from_ss_wc__by_reason_4 = msg1_4;
                incorrect_work_of_storage_object_7 = msg2_7;
                invalid_dest_buffer_offset_6 = msg3_6;
                invalid_requested_data_block_length_7 = msg4_7;
            }
        }
        #endregion

        #region private Structure_ComponentLifeManager m_ComponentLifeManager
        /// <summary>
        /// Tracks the reader's dispose state. Peek and both Read overloads enter it before touching
        /// the buffer, and Dispose and Resource__Deactivate both go through it.
        /// </summary>
        private Structure_ComponentLifeManager m_ComponentLifeManager;
        #endregion

        #region private int m_IsDeactivated
        /// <summary>
        /// 0 - Resource is active; 1 - Resource is deactivated
        /// </summary>
        private int m_IsDeactivated = 0;
        #endregion

        #region private Core_MTGuard m_Guard
        /// <summary>
        /// Guard obtained from the opened connection, or created for it. Every Implementation__
        /// method locks it, so reads are serialized with other code that locks the same guard.
        /// </summary>
        private Core_MTGuard m_Guard = null;
        #endregion

        #region  private Core_Connection__Opened m_CoreConnection2
        private Core_Connection__Opened m_CoreConnection2 = null;
        #endregion

        #region  private OleDbConnection m_Connection2
        private OleDbConnection m_Connection2 = null;
        #endregion

        #region private OleDbTransaction m_Transaction2
        private OleDbTransaction m_Transaction2 = null;
        #endregion

        #region private IComApiProvider m_ComApiProvider
        private IComApiProvider m_ComApiProvider = null;
        #endregion

        #region private UIntPtr m_ItemOrdinal
        /// <summary>
        /// The ordinal and the name of the item are passed as context to error reporting and to the
        /// stream-result check.
        /// </summary>
        private readonly UIntPtr m_ItemOrdinal = UIntPtr.Zero;
        #endregion

        #region private IBP_ISequentialStream_WideChar m_spSS
        private IBP_ISequentialStream_WideChar m_spSS;
        #endregion

        #region private readonly string m_ItemName
        private readonly string m_ItemName;
        #endregion

        #region public readonly tagMsgIDs m_MsgIDs
        public readonly tagMsgIDs m_MsgIDs;
        #endregion

        #region private char[] m_buffer;
        /// <summary>
        /// Allocated on the first load. Chars from m_buffer_pos up to m_buffer_size - 1 have been
        /// read from the stream but not yet returned; both indexes start at 0, so the first read
        /// always triggers a load.
        /// </summary>
        private char[] m_buffer = null;
        #endregion
        #region private Int64 m_buffer_size;
        private Int64 m_buffer_size = 0;
        #endregion
        #region private Int64 m_buffer_pos;
        private Int64 m_buffer_pos = 0;
        #endregion
        #region private bool m_ok = true;
        /// <summary>
        /// Set to false when any read step throws inside an Implementation__ method. While false,
        /// every Implementation__ call raises an invalid-operation error instead of reading,
        /// because the buffer indexes may no longer match the stream position.
        /// </summary>
        private bool m_ok = true;
        #endregion

        #region  constructor Core_TextReader_For_IBP_SS_WC(...)
        /// <summary>
        /// Private, so instances come only from Dangerous_Create, which also registers each one
        /// with the connection.
        /// </summary>
        private Core_TextReader_For_IBP_SS_WC(
            OleDbConnection Connection2,
            OleDbTransaction Transaction2,
            Core_Connection__Opened CoreConnection2,
            IComApiProvider comApiProvider,
            IBP_ISequentialStream_WideChar spSS,
            UIntPtr ItemOrdinal,
            string ItemName,
            tagMsgIDs MsgIDs)
        {
            // --// ==-------------------------------------------------------------------------------------------== // --//
            this.m_Guard = Core_Connection__Opened.Dangerous__GetGuardOrCreateNew(CoreConnection2);

            // --// ==-------------------------------------------------------------------------------------------== // --//
            this.m_CoreConnection2 = CoreConnection2;

            this.m_Connection2 = Connection2;
            this.m_Transaction2 = Transaction2;
            this.m_ComApiProvider = comApiProvider;
            this.m_spSS = spSS;
            this.m_ItemOrdinal = ItemOrdinal;
            this.m_ItemName = ItemName;

            // Selects column or parameter wording for every error this reader raises.
            this.m_MsgIDs = MsgIDs;
        }
        // --// ==----------------------------------------------------------------------------------------------== // --//
        public static void Dangerous_Create(
            OleDbConnection Connection2,
            OleDbTransaction Transaction2,
            Core_Connection__Opened CoreConnection2,
            IComApiProvider comApiProvider,
            IBP_ISequentialStream_WideChar spSS,
            UIntPtr ItemOrdinal,
            string ItemName,
            tagMsgIDs MsgIDs,
            out Core_TextReader_For_IBP_SS_WC Result_spCoreTextReader)
        {
            // Set to null first, so the out value stays null if the constructor throws.
            Result_spCoreTextReader = null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                Result_spCoreTextReader = new Core_TextReader_For_IBP_SS_WC(
                    Connection2,
                    Transaction2,
                    CoreConnection2,
                    comApiProvider,
                    spSS,
                    ItemOrdinal,
                    ItemName,
                    MsgIDs);
                // --// ==-------------------------------------------------------------------------------------------== // --//
                Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, Result_spCoreTextReader);
            }
            catch
            {
                // Runs if the constructor or Dangerous__AddResource throws: the partly built
                // reader is disposed before the exception is rethrown.
                DisposeUtils.Exec(ref Result_spCoreTextReader);
                throw;
            }
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        #endregion

        #region  interface Core_IResourceController
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        bool Core_IResourceController.Resource__IsActive()
        {
            // Becomes false once ComponentLife__Terminator has run with disposing set.
            return (m_IsDeactivated == 0);
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        System.IDisposable Core_IResourceController.Resource__GetCriticalData()
        {
            // The reader hands the connection no separate critical data to dispose.
            return null;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        void Core_IResourceController.Resource__Deactivate()
        {
            // Deactivation by the connection is a full managed dispose (disposing = true), not a
            // finalizer-style one.
            m_ComponentLifeManager.Dispose(this, true);
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        #endregion


        #region  Overhengs of virtual methods of TextReader
        public override Int32 Peek()
        {
            // The lock token is set only when the lock was actually taken, so the finally block
            // releases exactly what was acquired. The method name is passed for error reporting.
            Int32 result;
            bool tkn_lock_exists = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref tkn_lock_exists, "Peek");
                result = Implementation__Peek();
            }
            finally { if (tkn_lock_exists) m_ComponentLifeManager.UnLock(this); }
            // =================================================== //
            return result;
        }

        /// <summary>
        /// Same locking pattern as Peek, around the single-char read.
        /// </summary>
        public override Int32 Read()
        {
            Int32 result;
            bool tkn_lock_exists = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref tkn_lock_exists, "Read");
                result = Implementation__Read();
            }
            finally { if (tkn_lock_exists) m_ComponentLifeManager.UnLock(this); }
            // =================================================== //
            return result;
        }

        /// <summary>
        /// Same locking pattern. The argument checks run inside this lock, at the start of
        /// Implementation__Read.
        /// </summary>
        public override Int32 Read(char[] buffer, Int32 offset, Int32 count)
        {
            Int32 result;
            bool tkn_lock_exists = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref tkn_lock_exists, "Read");
                result = Implementation__Read(buffer, offset, count);
            }
            finally { if (tkn_lock_exists) m_ComponentLifeManager.UnLock(this); }
            // =================================================== //
            return result;
        }

        /// <summary>
        /// Both explicit disposal and finalization go through the life manager. The base TextReader
        /// dispose is called later, from ComponentLife__Terminator.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            m_ComponentLifeManager.Dispose(this, disposing);
        }
        #endregion

        #region  key methods
        /// <summary>
        /// Raises the object-disposed error and names the method the caller tried to run.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(string ExecMethodName)
        {
            ThrowSysError.object_was_disposed__cant_exec_method(
                ErrSourceID.Core_TextReader_For_IBP_SS_WC, ExecMethodName);
        }

        /// <summary>
        /// Only a managed dispose releases references. The deactivated flag is set first, then each
        /// field is nulled atomically. The stream is disposed last, after it has been detached from
        /// m_spSS, so the load helpers then see null and return 0. With disposing false, only the
        /// base dispose runs.
        /// </summary>
        void Structure_IComponentLifeTerminator.ComponentLife__Terminator(bool disposing)
        {
            // --// ==-------------------------------------------------------------------------------------------== // --//
            if (disposing)
            {
                Interlocked.Exchange(ref m_IsDeactivated, 1);

                Interlocked.Exchange(ref m_CoreConnection2, null);
                Interlocked.Exchange(ref m_Connection2, null);
                Interlocked.Exchange(ref m_Transaction2, null);
                Interlocked.Exchange(ref m_ComApiProvider, null);
                IBP_ISequentialStream_WideChar spSS = Interlocked.Exchange(ref m_spSS, null);

                Interlocked.Exchange(ref m_Guard, null);

                DisposeUtils.Exec(spSS);
            }

            base.Dispose(disposing);
        }

        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private Int32 Implementation__Peek()
        {
            // Returns -1 when the buffer is used up and a reload yields no chars. A reload leaves
            // m_buffer_pos at 0, so the peeked char is still returned by the next Read.
            Int32 retval = -1;
            // --// ==-------------------------------------------------------------------------------------------== // --//
            lock (m_Guard)
            {
                if (!m_ok)
                    Helper__ThrowError__PrevCallWasFinshedByError();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_buffer_pos < m_buffer_size)
                    {
                        retval = m_buffer[m_buffer_pos];
                    }
                    else if (Helper__LoadToBuffer("Peek") > 0)
                    {
                        retval = m_buffer[0];
                    }
                }
                catch { m_ok = false; throw; }
            }
            // --// ==-------------------------------------------------------------------------------------------== // --//
            return retval;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private Int32 Implementation__Read()
        {
            // Moves m_buffer_pos past the returned char. After a reload it returns the first char
            // and sets the position to 1; at end of data it returns -1.
            Int32 retval = -1;
            // --// ==-------------------------------------------------------------------------------------------== // --//
            lock (m_Guard)
            {
                if (!m_ok)
                    Helper__ThrowError__PrevCallWasFinshedByError();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_buffer_pos < m_buffer_size)
                    {
                        retval = m_buffer[m_buffer_pos];
                        ++m_buffer_pos;
                    }
                    else if (Helper__LoadToBuffer("Read") > 0)
                    {
                        retval = m_buffer[0];
                        m_buffer_pos = 1;
                    }
                }
                catch { m_ok = false; throw; }
            }
            // --// ==-------------------------------------------------------------------------------------------== // --//
            return retval;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private Int32 Implementation__Read(char[] buffer, Int32 offset, Int32 count)
        {
            // The arguments are checked before the guard is taken and outside the try, so bad
            // arguments throw without clearing m_ok.
            Helper__CheckReadArgs("Read(buffer,offset,count)", buffer, offset, count);

            // --// ==-------------------------------------------------------------------------------------------== // --//
            Int32 retval = 0;
            lock (m_Guard)
            {
                if (!m_ok)
                    Helper__ThrowError__PrevCallWasFinshedByError();
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // n_read is the next write index in the caller's array, not a count: it starts
                    // at offset and the loop runs until it reaches offset + count. For example,
                    // with offset 10, count 100 and 30 chars buffered, 30 are copied (n_read
                    // becomes 40). The 70 still wanted are fewer than c_BufferSize, so the buffer
                    // is refilled and the rest is copied from it.
                    Int64 n_read = offset;
                    // Computed as Int64 so that offset + count cannot overflow Int32.
                    Int64 requested_read_n = n_read + count;
                    while (n_read < requested_read_n)
                    {
                        if (m_buffer_pos < m_buffer_size)
                        {
                            Int64 n_copy_chars = Math.Min(m_buffer_size - m_buffer_pos, requested_read_n - n_read);
                            System.Array.Copy(m_buffer, m_buffer_pos, buffer, n_read, n_copy_chars);
                            m_buffer_pos += n_copy_chars;
                            n_read += n_copy_chars;
                        }
                        else
                        {
                            Int64 n_dest2read = requested_read_n - n_read;
                            // A small remainder goes through the internal buffer. A load that
                            // returns 0 means end of data and ends the loop with a short result.
                            if (n_dest2read < c_BufferSize)
                            {
                                // currently m_buffer doesn't contain enough chars.
                                if (Helper__LoadToBuffer("Read(buffer,offset,count)") == 0)
                                    break;
                                // otherwise repeat load
                            }
                            else
                            {
                                // load chars directly to dest buffer.
                                n_read += Helper__LoadToBuffer("Read(buffer,offset,count)", buffer, n_read, n_dest2read);
                                // A direct load is done only once, and it may return fewer than
                                // n_dest2read chars. The result can therefore be short even before
                                // the end of data.
                                break;
                            }
                        }
                    }
                    // caller can't receive result greater than 2^31 (because we can't use value greater than constrant int.MaxValue).
                    NumericCast.Exec(out retval, n_read - offset);
                }
                catch { m_ok = false; throw; }
            }
            // --// ==-------------------------------------------------------------------------------------------== // --//
            return retval;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        #endregion


        #region private methods
        private Int64 Helper__LoadToBuffer(string RootMethodName)
        {
            // A disposed reader has no stream. Reporting 0 chars makes the callers treat this as
            // end of data.
            if (m_spSS == null)
                return 0;

            // The buffer is allocated on the first load only and reused after that.
            if (m_buffer == null)
            {
                m_buffer = new char[c_BufferSize];
            }
            else
            {
                // Both indexes are zeroed in the finally block of an empty constrained try so that
                // they are reset together. If the following load throws, the buffer is left empty
                // rather than pointing at stale chars.
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    m_buffer_pos = 0;
                    m_buffer_size = 0;
                }
            }
            // m_buffer_size becomes the number of chars actually read, never more than
            // m_buffer.Length, because the other overload rejects a larger count.
            m_buffer_size = this.Helper__LoadToBuffer(RootMethodName, m_buffer, 0, m_buffer.Length);
            return m_buffer_size;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private unsafe Int64 Helper__LoadToBuffer(string RootMethodName, char[] buffer, Int64 bufferOffset, Int64 length)
        {
            if (m_spSS == null)
                return 0;
            // Starts at zero. It is set only after the stream call has succeeded and its count has
            // been checked.
            Int64 retval = NumericLimits.GetZeroValue(length);
            bool tkn_connection_try_lock = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // When a connection is known, its try-lock must be taken for the duration of the
                // call. If the lock cannot be taken, an invalid-operation error is raised that
                // names the public method that started the load.
                if (m_Connection2 != null)
                {
                    m_Connection2.ComponentLife__TryLock(ref tkn_connection_try_lock);
                    if (!tkn_connection_try_lock)
                        Helper__ThrowError__ReqAliveConnection(RootMethodName);
                }
                // The call context is handed to Dangerous__ProcessResult_And_Throw together with
                // this reader's message ID, ordinal, name and requested length. A reported count
                // larger than the requested length is then raised as an incorrect-storage error.
                using (t_com_call_ctx_std call_ctx = new t_com_call_ctx_std(m_ComApiProvider))
                {
                    // The array is pinned only for the stream call. bufferOffset moves a char
                    // pointer, so it counts chars, not bytes.
                    UIntPtr out_char_count = UIntPtr.Zero;
                    //===================================================//
                    fixed (char* __pbuffer = buffer)
                        m_spSS.Read(
                            call_ctx,
                            (IntPtr)(__pbuffer + bufferOffset),
                            length.ToUIntPtr(),
                            out out_char_count);
                    //===================================================//
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(
                        call_ctx,
                        m_Connection2,
                        ErrSourceID.Core_TextReader_For_IBP_SS_WC,
                        m_MsgIDs.failed_to_read_chars_from_ss_wc__by_reason_4,
                        m_ItemOrdinal, m_ItemName, length.ToUIntPtr());
                    //===================================================//
                    UInt64 out_char_count2 = out_char_count.ToNumeric();
                    //===================================================//
                    if (length.ToUIntPtr().ToNumeric() < out_char_count2)
                        new OleDbException(
                            HResultCode.E_FAIL,
                            c_ErrSrcID,
                            m_MsgIDs.incorrect_work_of_storage_object_7)
                            .push(ErrSourceID.Core_ColumnValues__tagGetChars)
                            .push("Core_TextReader_For_IBP_SS_WC::Helper__LoadToBuffer(buffer, bufferOffset, length)")
                            .push("#001")
                            .push(m_ItemOrdinal)
                            .push(m_ItemName)
                            .push(out_char_count)
                            .push(length.ToUIntPtr())
                            .raise();
                    //===================================================//
                    NumericCast.Exec(out retval, out_char_count2);
                }
            }
            finally
            {
                // Releases the connection lock only if it was taken, including when the call or
                // its checks throw.
                if (tkn_connection_try_lock)
                    m_Connection2.ComponentLife__UnLock();
            }
            return retval;
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private void Helper__CheckReadArgs(string MethodName, char[] buffer, int offset, int count)
        {
            // A null buffer counts as length 0, so only offset 0 with count 0 passes, and such a
            // call reads nothing and returns 0. Example: a 100-char array with offset 90 allows a
            // count of up to 10, so a count of 20 raises the count error.
            long buffer_len = buffer == null ? 0 : buffer.Length;

            if (offset < 0 || buffer_len < offset)
            {
                Core_ExceptionRecord exObj = new Core_ExceptionRecord(
                        HResultCode.COR_E_ARGUMENTOUTOFRANGE,
                        ErrSourceID.OleDbTextReader,
                        m_MsgIDs.invalid_dest_buffer_offset_6);

                exObj.push(MethodName)
                    .push("offset")
                    .push(buffer_len)
                    .push(offset)
                    .push(m_ItemOrdinal)
                    .push(m_ItemName);

                ThrowSysError.argument_out_of_range(exObj, "offset", offset);
            }
            // buffer_len is a long, so buffer_len - offset is computed without Int32 overflow.
            if (count < 0 || (buffer_len - offset) < count)
            {
                Core_ExceptionRecord exObj = new Core_ExceptionRecord(
                        HResultCode.COR_E_ARGUMENTOUTOFRANGE,
                        ErrSourceID.OleDbTextReader,
                        m_MsgIDs.invalid_requested_data_block_length_7);

                exObj.push(MethodName)
                    .push("count").push(buffer_len).push(offset).push(count)
                    .push(m_ItemOrdinal)
                    .push(m_ItemName);

                ThrowSysError.argument_out_of_range(exObj, "count", count);
            }
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private static void Helper__ThrowError__PrevCallWasFinshedByError()
        {
            // Raised by every read attempted after m_ok has been cleared.
            ThrowSysError.invalid_operation(
                ErrSourceID.Core_TextReader_For_IBP_SS_WC,
                ErrMessageID.common_err__prev_call_of_obj_was_failed_by_error__0);
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        private static void Helper__ThrowError__ReqAliveConnection(string MethodName)
        {
            // Raised when the connection's try-lock cannot be taken before a stream read.
            ThrowSysError.invalid_operation(
                ErrSourceID.Core_TextReader_For_IBP_SS_WC,
                ErrMessageID.common_err__for_exec_this_method_req_alive_connection__1,
                MethodName);
        }
        // --//
        // --// ==----------------------------------------------------------------------------------------------== // --//
        #endregion
    }
}
