/*
 * Wraps an OLE DB ISequentialStream obtained for a column or parameter as a read-only,
 * forward-only Core_Stream that is registered as a resource of the opened core connection. Each
 * public override enters the component-life lock and delegates to an Implementation__ method. Only
 * the Can* queries, Read and ReadByte do real work; the rest throw not-supported. Reads pass
 * through a 65536-byte internal buffer that is refilled from the COM stream while the connection
 * is locked alive, and they serialize on the connection's guard object. Disposal, direct or
 * through Resource__Deactivate, drops the connection, transaction, provider and guard references
 * and disposes the COM stream.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;

using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.structure;

using ISequentialStream = fendevio.lib.oledb.ISequentialStream;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Implements Core_IResourceController so the opened connection can query and deactivate the
    /// stream, and Structure_IComponentLifeTerminator so the component-life manager can report use
    /// after disposal and run the final cleanup.
    /// </summary>
    internal sealed class Core_Stream_For_SS : Core_Stream, Core_IResourceController,
        fendevio.data.oledb.structure.Structure_IComponentLifeTerminator
    {
        /// <summary>
        /// Error source passed to the disposed, invalid-operation and storage errors raised by this
        /// class.
        /// </summary>
        private const ErrSourceID c_ErrSrcID = ErrSourceID.Core_Stream_For_SS;

        /// <summary>
        /// Message set for streams read from a result column; the creator passes it or
        /// sm_MsgForParamStorage, and the chosen set fills every read and argument error message.
        /// </summary>
        public static readonly tagMsgIDs sm_MsgForColumnStorage =
            new tagMsgIDs(ErrMessageID.column_err__failed_to_read_bytes_from_ss__by_reason_4,
            ErrMessageID.column_err__bug_check__incorrect_work_of_storage_object_7,
            ErrMessageID.column_err__invalid_dest_buffer_offset_6,
            ErrMessageID.column_err__invalid_requested_data_block_length_7);

        /// <summary>
        /// Same four slots as sm_MsgForColumnStorage, but with the messages for parameter storage.
        /// </summary>
        public static readonly tagMsgIDs sm_MsgForParamStorage =
            new tagMsgIDs(ErrMessageID.param_err__failed_to_read_bytes_from_ss__by_reason_4,
            ErrMessageID.param_err__bug_check__incorrect_work_of_storage_object_7,
            ErrMessageID.param_err__invalid_dest_buffer_offset_6,
            ErrMessageID.param_err__invalid_requested_data_block_length_7);

        //***********************************************************************************************************
        #region .ctor, .Create

        /// <summary>
        /// <para>create new object</para>
        /// <para>(You can't use '""'-operator for sequential streams)</para>
        /// <para>(In .RsStream, use its 'ActivateSS'-method instead)</para>
        /// </summary>
        /// <param name="Connection2">okey</param>
        /// <param name="Transaction2">okey</param>
        /// <param name="spSS">COM-object</param>
        /// <param name="ItemOrdinal">okey</param>
        /// <param name="ItemName">okey</param>
        /// <param name="MsgIDs">okey</param>
        /// <returns>okey</returns>
        public static void Dangerous_Create(OleDbConnection Connection2, OleDbTransaction Transaction2,
            Core_Connection__Opened CoreConnection2, IComApiProvider comApiProvider,
            ISequentialStream spSS, UIntPtr ItemOrdinal, string ItemName, tagMsgIDs MsgIDs,
            out Core_Stream_For_SS Result_spCoreStream)
        {
            // Cleared first so the catch block sees null when the constructor itself throws and
            // only disposes an object that exists.
            Result_spCoreStream = null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The constructor only stores references; it does not validate or touch the COM
                // stream.
                Result_spCoreStream = new Core_Stream_For_SS(Connection2, Transaction2, CoreConnection2, comApiProvider,
                    spSS, ItemOrdinal, ItemName, MsgIDs);

                // If registering with the connection fails, the catch disposes the new stream,
                // which also releases spSS, and then rethrows the original exception.
                Core_Connection__Opened.Dangerous__AddResource(CoreConnection2, Result_spCoreStream);
            }
            catch
            {
                DisposeUtils.Exec(ref Result_spCoreStream);
                throw;
            }
        }

        /// <summary>
        /// Bundles the four message IDs that make the same read and argument errors name either
        /// column or parameter storage.
        /// </summary>
        public sealed class tagMsgIDs
        {
            public readonly ErrMessageID failed_to_read_bytes_from_ss__by_reason_4;
            public readonly ErrMessageID incorrect_work_of_storage_object_7;
            public readonly ErrMessageID invalid_dest_buffer_offset_6;
            public readonly ErrMessageID invalid_requested_data_block_length_7;

            public tagMsgIDs(ErrMessageID msg1_4, ErrMessageID msg2_7, ErrMessageID msg3_6, ErrMessageID msg4_7)
            {
                failed_to_read_bytes_from_ss__by_reason_4 = msg1_4;
                incorrect_work_of_storage_object_7 = msg2_7;
                invalid_dest_buffer_offset_6 = msg3_6;
                invalid_requested_data_block_length_7 = msg4_7;
            }
        }

        #endregion .ctor, .Create

        //*************************************************************************************
        #region Resource-block <-> 'Core_IResourceController' imp

        bool Core_IResourceController.Resource__IsActive()
        {
            // Becomes false once ComponentLife__Terminator has run with disposing set.
            return (m_IsDeactivated == 0);
        }

        IDisposable Core_IResourceController.Resource__GetCriticalData()
        {
            // The stream hands no critical data to the connection.
            return null;
        }

        void Core_IResourceController.Resource__Deactivate()
        {
            // Routes the connection's deactivation through the same life-manager path as Dispose,
            // so the terminator runs in both cases.
            m_ComponentLifeManager.Dispose(this, true);
        }

        #endregion Resource-block <-> 'Core_IResourceController' imp

        //*************************************************************************************
        #region Core_Stream overrides

        public override Boolean CanRead()
        {
            Boolean r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Lock reports through the ref flag whether it actually locked; the finally calls
                // UnLock only in that case, so a failed Lock never releases a lock it did not
                // take.
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "CanRead");
                r = Implementation__CanRead();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override Boolean CanWrite()
        {
            Boolean r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "CanWrite");
                r = Implementation__CanWrite();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override Boolean CanSeek()
        {
            Boolean r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "CanSeek");
                r = Implementation__CanSeek();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override Int64 GetLength()
        {
            Int64 r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "GetLength");
                r = Implementation__GetLength();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override void SetLength(Int64 value)
        {
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "SetLength");
                Implementation__SetLength(value);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
        }

        public override Int64 GetPosition()
        {
            Int64 r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "GetPosition");
                r = Implementation__GetPosition();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override void SetPosition(Int64 value)
        {
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "SetPosition");
                Implementation__SetPosition(value);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
        }

        public override void Flush()
        {
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "Flush");
                Implementation__Flush();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
        }

        public override Int64 Seek(Int64 offset, SeekOrigin origin)
        {
            Int64 r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "Seek");
                r = Implementation__Seek(offset, origin);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "Write");
                Implementation__Write(buffer, offset, count);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
        }

        public override void WriteByte(Byte value)
        {
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "WriteByte");
                Implementation__WriteByte(value);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
        }

        public override Int32 Read(Byte[] buffer, Int32 offset, Int32 count)
        {
            Int32 r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "Read");
                r = Implementation__Read(buffer, offset, count);
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        public override Int32 ReadByte()
        {
            Int32 r;
            Boolean usingMemoryBarrier = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                m_ComponentLifeManager.Lock(this, ref usingMemoryBarrier, "ReadByte");
                r = Implementation__ReadByte();
            }
            finally { if (usingMemoryBarrier) m_ComponentLifeManager.UnLock(this); }
            return r;
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup itself happens in ComponentLife__Terminator, which the life manager invokes.
            m_ComponentLifeManager.Dispose(this, disposing);
        }

        #endregion Core_Stream overrides

        //*************************************************************************************
        #region Constructor & Data

        /// <summary>
        /// privat constructor, need to use another 'create' function
        /// </summary>
        private Core_Stream_For_SS(OleDbConnection Connection2, OleDbTransaction Transaction2,
            Core_Connection__Opened CoreConnection2, IComApiProvider comApiProvider,
            ISequentialStream spSS, UIntPtr ItemOrdinal, string ItemName, tagMsgIDs MsgIDs)
        {
            // Read and ReadByte lock on this guard object, so it is obtained from the connection
            // rather than being private to the stream.
            m_Guard = Core_Connection__Opened.Dangerous__GetGuardOrCreateNew(CoreConnection2);
            m_CoreConnection2 = CoreConnection2;
            m_Connection2 = Connection2;
            m_Transaction2 = Transaction2;
            m_ComApiProvider = comApiProvider;
            m_spSS = spSS;
            m_ItemOrdinal = ItemOrdinal;
            m_ItemName = ItemName;
            m_MsgIDs = MsgIDs;
        }

        //--------------------
        private fendevio.data.oledb.structure.Structure_ComponentLifeManager m_ComponentLifeManager;
        /// <summary>
        /// Int32 rather than Boolean so it can be set with Interlocked.Exchange; 0 means active, 1
        /// means deactivated.
        /// </summary>
        private Int32 m_IsDeactivated;

        private Core_MTGuard m_Guard;
        private Core_Connection__Opened m_CoreConnection2;
        private OleDbConnection m_Connection2;
        private OleDbTransaction m_Transaction2;

        private IComApiProvider m_ComApiProvider;
        private ISequentialStream m_spSS;
        /// <summary>
        /// Ordinal and name are used only as details pushed into error records.
        /// </summary>
        private readonly UIntPtr m_ItemOrdinal = UIntPtr.Zero;
        private readonly String m_ItemName;
        private readonly tagMsgIDs m_MsgIDs;

        //--------------------
        void structure.Structure_IComponentLifeTerminator.ComponentLife__ThrowObjectDisposed(String ExecMethodName)
        {
            // Invoked by the life manager when a method is called after disposal; ExecMethodName
            // is the string each public override passes to Lock.
            ThrowSysError.object_was_disposed__cant_exec_method(c_ErrSrcID, ExecMethodName);
        }

        void structure.Structure_IComponentLifeTerminator.ComponentLife__Terminator(Boolean disposing)
        {
            if (disposing)
            {
                // Marked before the references are cleared, so the connection sees the stream as
                // inactive while cleanup is still running.
                Interlocked.Exchange(ref m_IsDeactivated, 1);

                Interlocked.Exchange(ref m_CoreConnection2, null);
                Interlocked.Exchange(ref m_Connection2, null);
                Interlocked.Exchange(ref m_Transaction2, null);
                Interlocked.Exchange(ref m_ComApiProvider, null);

                // Taking the stream out with an exchange means a second terminator call finds
                // null, and the same COM object is not released twice by this code.
                ISequentialStream spSS
                    = Interlocked.Exchange(ref m_spSS, null);

                Interlocked.Exchange(ref m_Guard, null);

                // Disposed only after every field is cleared, so a read that checks m_spSS
                // afterwards returns 0 instead of calling a released object.
                DisposeUtils.Exec(spSS);
            }

            // Runs whether or not disposing is set; the managed references above are only cleared
            // on the disposing path.
            base.Dispose(disposing);
        }

        #endregion Constructor & Data

        //*************************************************************************************
        #region Main implementations

        private Boolean Implementation__CanRead()
        {
            // The stream is read-only and forward-only: CanRead is true, while CanWrite and
            // CanSeek are false and the matching members throw.
            return true;
        }

        private Boolean Implementation__CanWrite()
        {
            return false;
        }

        private Boolean Implementation__CanSeek()
        {
            return false;
        }

        private Int64 Implementation__GetLength()
        {
            Helper__ThrowError__MethodNotSupported("get_Length");
            // Unreachable after the throw; the return only satisfies the compiler, as in the other
            // not-supported methods below.
            return -1;
        }

        private void Implementation__SetLength(Int64 value)
        {
            Helper__ThrowError__MethodNotSupported("SetLength");
        }

        private Int64 Implementation__GetPosition()
        {
            Helper__ThrowError__MethodNotSupported("get_Position");
            return -1;
        }

        private void Implementation__SetPosition(Int64 value)
        {
            Helper__ThrowError__MethodNotSupported("set_Position");
        }

        private void Implementation__Flush()
        {
            Helper__ThrowError__MethodNotSupported("Flush");
        }

        private Int64 Implementation__Seek(Int64 offset, SeekOrigin origin)
        {
            Helper__ThrowError__MethodNotSupported("Seek");
            return -1;
        }

        private void Implementation__Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            Helper__ThrowError__MethodNotSupported("Write");
        }

        private void Implementation__WriteByte(Byte value)
        {
            Helper__ThrowError__MethodNotSupported("WriteByte");
        }

        //--------------------
        private Int32 Implementation__Read(Byte[] buffer, Int32 offset, Int32 count)
        {
            // Validation comes before the guard lock and the failed-state check, so bad arguments
            // throw ArgumentOutOfRange without poisoning the stream.
            Helper__CheckReadArgs("Read(buffer,offset,count)", buffer, offset, count);

            // Stays zero when count is 0, because the loop below never runs and nothing is read.
            Int32 r = NumericLimits.GetZeroValue(count);

            lock (m_Guard)
            {
                // A previous read that threw left the buffer in an unknown state, so every later
                // read is refused.
                if (m_ok == false)
                {
                    Helper__ThrowError__PrevCallWasFinshedByError();
                }

                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Int64 so offset + count cannot overflow before comparison.
                    Int64 offsetEnd = offset;
                    Int64 offsetBreak = offsetEnd + count;
                    while (offsetEnd < offsetBreak)
                    {
                        // Buffered bytes are always drained first, so data already fetched from
                        // the COM stream is never skipped.
                        if (m_buffer_pos < m_buffer_size)
                        {
                            Int64 block_length = Math.Min((m_buffer_size - m_buffer_pos), (offsetBreak - offsetEnd));
                            Array.Copy(m_buffer, m_buffer_pos, buffer, offsetEnd, block_length);

                            m_buffer_pos += block_length;
                            offsetEnd += block_length;
                        }
                        else
                        {
                            Int64 remainedCount = (offsetBreak - offsetEnd);
                            // A remainder under one buffer size is served by refilling the
                            // internal buffer; a refill of 0 bytes means end of data or a disposed
                            // stream, and the read ends short.
                            if (remainedCount < c_BufferSize)
                            {
                                if (Helper__LoadToBuffer("Read(buffer,offset,count)") == 0)
                                    break;
                            }
                            else
                            {
                                // A large remainder is read straight into the caller's array in
                                // one COM call and the loop stops, so the method may return fewer
                                // bytes than requested. Example: 200 bytes buffered and count
                                // 70000 copies 200, then asks the stream for 69800 bytes at offset
                                // + 200.
                                offsetEnd += Helper__LoadToBuffer("Read(buffer,offset,count)", buffer, offsetEnd, remainedCount);
                                break;
                            }
                        }
                    } // end of - 'while (offsetEnd < offsetBreak)' -

                    // The total copied never exceeds count, so it fits in Int32.
                    NumericCast.Exec(out r, offsetEnd - offset);
                }
                catch
                {
                    // Any exception, including one from the COM call or the connection lock, marks
                    // the stream failed before rethrowing.
                    m_ok = false;
                    throw;
                }
            } // end of - 'lock' -

            return r;
        }

        private Int32 Implementation__ReadByte()
        {
            // Stays -1, the end-of-data value, when the buffer is empty and a refill yields
            // nothing.
            Int32 r = -1;

            lock (m_Guard)
            {
                if (m_ok == false)
                {
                    Helper__ThrowError__PrevCallWasFinshedByError();
                }

                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    if (m_buffer_pos < m_buffer_size)
                    {
                        r = m_buffer[m_buffer_pos];
                        m_buffer_pos += 1;
                    }
                    else
                    {
                        if (Helper__LoadToBuffer("ReadByte") > 0)
                        {
                            // The refill reset the buffer to position 0, so the first byte is
                            // returned and the position moves past it.
                            r = m_buffer[0];
                            m_buffer_pos = 1;
                        }
                    }
                }
                catch
                {
                    m_ok = false;
                    throw;
                }
            } // end of - 'lock' -

            return r;
        }

        #endregion Main implementations

        //*************************************************************************************
        #region Helpers

        private const int c_BufferSize = 65536;
        /// <summary>
        /// Created on the first refill and reused afterward; m_buffer_size counts the valid bytes
        /// and m_buffer_pos the next unread one.
        /// </summary>
        private byte[] m_buffer;
        private Int64 m_buffer_size;
        private Int64 m_buffer_pos;
        /// <summary>
        /// Cleared by any failed read and never set back to true.
        /// </summary>
        private Boolean m_ok = true;

        /// <summary>
        /// Refills the internal buffer from the COM stream and returns the number of bytes now
        /// valid, 0 at end of data or after disposal.
        /// </summary>
        private Int64 Helper__LoadToBuffer(string RootMethodName)
        {
            if (m_spSS == null)
            {
                return 0;
            }

            if (m_buffer == null)
            {
                m_buffer = new byte[c_BufferSize];
            }
            else
            {
                // The position and size are reset inside a finally of a constrained region, so the
                // two fields are always cleared together before the refill; if the refill throws,
                // the buffer is left empty.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    m_buffer_pos = 0;
                    m_buffer_size = 0;
                }
            }

            // The buffer is filled from offset 0 each time, so m_buffer_pos stays 0 and the size
            // becomes the count the stream returned.
            m_buffer_size = Helper__LoadToBuffer(RootMethodName, m_buffer, 0, m_buffer.Length);
            return m_buffer_size;
        }

        /// <summary>
        /// Reads up to length bytes from the COM stream into buffer at bufferOffset with one
        /// ISequentialStream.Read call and returns the count received.
        /// </summary>
        private unsafe Int64 Helper__LoadToBuffer(string RootMethodName, Byte[] buffer, Int64 bufferOffset, Int64 length)
        {
            if (m_spSS == null)
            {
                return 0;
            }

            Int64 r = NumericLimits.GetZeroValue(length);

            Boolean boolLockResult = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The connection is locked for the duration of the COM call so it cannot be torn
                // down mid-read; when m_Connection2 is null, the call proceeds without this lock.
                if (m_Connection2 != null)
                {
                    m_Connection2.ComponentLife__TryLock(ref boolLockResult);
                    if (boolLockResult == false)
                    {
                        Helper__ThrowError__ReqAliveConnection(RootMethodName);
                    }
                }

                using (t_com_call_ctx_std callContext = new t_com_call_ctx_std(m_ComApiProvider))
                {
                    // ISequentialStream.Read takes a 32-bit count, so longer requests are capped
                    // at UInt32.MaxValue.
                    UInt32 size = (UInt32)Math.Min(UInt32.MaxValue, length);
                    UInt32 sizeRead = 0;

                    // Pinning keeps the managed array from moving while the native stream writes
                    // through the pointer; bufferOffset was already checked against the array.
                    fixed (byte* psuBytes = buffer)
                    {
                        m_spSS.Read(callContext, new IntPtr(psuBytes + bufferOffset), size, out sizeRead);
                    }

                    // Receives the call context, the read-failure message, the item ordinal, the
                    // item name and the requested size before sizeRead is used.
                    OleDbConnection.Dangerous__ProcessResult_And_Throw(
                        callContext, m_Connection2, c_ErrSrcID,
                        m_MsgIDs.failed_to_read_bytes_from_ss__by_reason_4,
                        m_ItemOrdinal, m_ItemName, size);

                    // A stream that claims to have returned more bytes than requested has written
                    // past the region it was given, so the read is failed with E_FAIL and the
                    // storage-object message.
                    if (size < sizeRead)
                    {
                        // This is a BUG !!!
                        OleDbException ex = new OleDbException(
                            HResultCode.E_FAIL, c_ErrSrcID,
                            m_MsgIDs.incorrect_work_of_storage_object_7);

                        ex.push(ErrSourceID.Core_Stream_For_SS)
                            .push("Core_Stream_For_SS::Helper__LoadToBuffer(buffer, bufferOffset, length)")
                            .push("#001")
                            .push(m_ItemOrdinal)
                            .push(m_ItemName)
                            .push(sizeRead)
                            .push(size)
                            .raise();
                    }

                    NumericCast.Exec(out r, sizeRead);
                }
            }
            finally
            {
                // Only a lock that TryLock actually granted is released, including when the COM
                // call or the error check throws.
                if (boolLockResult)
                {
                    m_Connection2.ComponentLife__UnLock();
                }
            }

            return r;
        }

        private void Helper__CheckReadArgs(string MethodName, byte[] buffer, int offset, int count)
        {
            // A null buffer counts as length 0, so only offset 0 with count 0 passes, and Read
            // then returns 0 without touching it.
            long bufferCount = (buffer == null ? 0 : buffer.Length);

            // The offset may equal the buffer length. Example: length 10 accepts offset 10 with
            // count 0 but rejects offset 11.
            if (offset < 0 || bufferCount < offset)
            {
                Core_ExceptionRecord argumentException = new Core_ExceptionRecord(
                    HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbStream,
                    m_MsgIDs.invalid_dest_buffer_offset_6);
                argumentException.push(MethodName)
                    .push("offset")
                    .push(bufferCount)
                    .push(offset)
                    .push(m_ItemOrdinal)
                    .push(m_ItemName);
                ThrowSysError.argument_out_of_range(argumentException, "offset", offset);
            }

            // The count must fit in the space after offset. Example: length 10 and offset 4 allow
            // a count of at most 6, so 7 is rejected.
            if (count < 0 || (bufferCount - offset) < count)
            {
                Core_ExceptionRecord argumentException = new Core_ExceptionRecord(
                    HResultCode.COR_E_ARGUMENTOUTOFRANGE, ErrSourceID.OleDbStream,
                    m_MsgIDs.invalid_requested_data_block_length_7);
                argumentException.push(MethodName)
                    .push("count")
                    .push(bufferCount)
                    .push(offset)
                    .push(count)
                    .push(m_ItemOrdinal)
                    .push(m_ItemName);
                ThrowSysError.argument_out_of_range(argumentException, "count", count);
            }
        }

        private static void Helper__ThrowError__PrevCallWasFinshedByError()
        {
            ThrowSysError.invalid_operation(c_ErrSrcID,
                ErrMessageID.common_err__prev_call_of_obj_was_failed_by_error__0);
        }

        private static void Helper__ThrowError__ReqAliveConnection(string MethodName)
        {
            ThrowSysError.invalid_operation(c_ErrSrcID,
                ErrMessageID.common_err__for_exec_this_method_req_alive_connection__1,
                MethodName);
        }

        private static void Helper__ThrowError__MethodNotSupported(string OleDbStream__MethodName)
        {
            ThrowSysError.method_not_supported(ErrSourceID.OleDbStream, OleDbStream__MethodName);
        }

        #endregion Helpers
    }
}
