/*
 * Presents a .NET Stream to native callers as a byte sequential stream. The factory builds the
 * internal adapter. Each native Read clears error info and checks its pointers, then runs a
 * buffered read under a lock and converts any exception into an HRESULT. Bytes are pulled from the
 * stream into a private buffer of the given capacity and handed out across calls, so one request
 * may mix leftovers from an earlier refill with new data. When the stream returns zero bytes the
 * adapter drops it and later reads report S_FALSE; after any read throws, every later read fails.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using fendevio.lib.com;
using fendevio.lib.oledb.native;

namespace fendevio.lib.oledb.native_obj
{
    public static class TSequentialStream
    {
        public static fendevio.lib.oledb.native.ISequentialStream Create(
                    IComApiProvider comApiProvider,
                    Stream stream,
                    int buffer_capacity)
        {
            // The null provider, null stream and non-positive capacity cases are rejected by the
            // adapter's constructor, not here.
            return new TSequentialStream_For_Stream(comApiProvider, stream, buffer_capacity);
        }
    }
}

namespace fendevio.lib.oledb.native_obj
{
    using fendevio.lib.structure;
    using fendevio.lib.win32;
    using com_err_src_id = fendevio.lib.com.com_err_src_id;
    using com_err_msg_id = fendevio.lib.com.com_err_msg_id;

    internal sealed class TSequentialStream_For_Stream : fendevio.lib.oledb.native.ISequentialStream
    {
        private const com_err_src_id c_err_src = com_err_src_id.oledb__nobj__TSequentialStream_For_Stream;

        private readonly IComApiProvider m_ComApiProvider;
        /// <summary>
        /// Becomes null when the stream returns zero bytes; with m_buffer also null, this is the
        /// finished state.
        /// </summary>
        private Stream m_stream;
        private readonly int m_buffer_capacity;

        /// <summary>
        /// Created on the first Read and dropped at end of data, so no buffer is held before
        /// reading starts or after it ends.
        /// </summary>
        private byte[] m_buffer;
        /// <summary>
        /// The bytes from m_data_pos up to m_data_size have been fetched from the stream but not
        /// yet handed out.
        /// </summary>
        private int m_data_size;
        private int m_data_pos;

        /// <summary>
        /// Lets only one thread at a time run Implementation__Read and update the buffer window.
        /// </summary>
        private readonly object m_guard = new object();
        /// <summary>
        /// Never reset, so one failed read makes every later read fail.
        /// </summary>
        private bool m_ok = true; // true, if no critical errors were registered in the last call

        public TSequentialStream_For_Stream(IComApiProvider comApiProvider, Stream stream, int buffer_capacity)
        {
            if (comApiProvider == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.oledb__nobj__TSequentialStream_For_Stream, "constructor", "comApiProvider");
            }
            if (stream == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.oledb__nobj__TSequentialStream_For_Stream, "constructor", "stream");
            }
            // A zero-length buffer would make Stream.Read return 0 on every refill, which the read
            // loop takes as end of data.
            if (buffer_capacity <= 0)
            {
                Helper__ThrowArgError__WrongBufferCapacity(buffer_capacity);
            }

            this.m_ComApiProvider = comApiProvider;
            this.m_buffer_capacity = buffer_capacity;
            this.m_stream = stream;
        }

        #region ISequentialStream Members

        public unsafe HResultCode Read([In] void* pv, [In] uint cb, [In] uint* pcbRead)
        {
            // Clears thread error info first, so the caller never sees an error record from an
            // earlier call.
            ErrorInfoUtils.ClearErrorInfo(this.m_ComApiProvider);

            // A null pv is allowed only for a zero-byte request.
            if (cb != 0 && (UIntPtr)pv == UIntPtr.Zero)
            {
                return HResultCode.E_INVALIDARG;
            }

            // Zeroed up front, so a failure before the count is written reports 0 bytes.
            if ((UIntPtr)pcbRead != UIntPtr.Zero)
            {
                *pcbRead = 0;
            }

            HResultCode hr = HResultCode.S_OK;

            // Prepare a guaranteed catch region
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                hr = this.Implementation__Read(pv, cb, pcbRead);
            }
            // Catching all possible exceptions
            catch (Exception ex)
            {
                // No exception may reach the native caller; RouteException maps it to the returned
                // HRESULT, tagged with the ISequentialStream IID.
                hr = ErrorUtils.RouteException(ex, Guid.Empty, StdOleDbIID.IID_ISequentialStream);
            }

            // On completing successfully
            return hr;
        }

        public unsafe HResultCode Write([In] void* pv, [In] uint cb, [In] uint* pcbWritten)
        {
            ErrorInfoUtils.ClearErrorInfo(this.m_ComApiProvider);

            if (cb != 0 && (UIntPtr)pv == UIntPtr.Zero)
            {
                return HResultCode.E_INVALIDARG;
            }

            if ((UIntPtr)pcbWritten != UIntPtr.Zero)
            {
                *pcbWritten = 0;
            }

            HResultCode hr = HResultCode.S_OK;

            // Prepare a guaranteed catch region
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                hr = this.Implementation__Write(pv, cb, pcbWritten);
            }
            // Catching all possible exceptions
            catch (Exception ex)
            {
                hr = ErrorUtils.RouteException(ex, Guid.Empty, StdOleDbIID.IID_ISequentialStream);
            }

            // On completing successfully
            return hr;
        }

        #endregion // ISequentialStream Members

        #region work

        /// <summary>
        /// Copies leftover buffered bytes, then refills from the stream, until cb bytes are copied
        /// or the stream ends. Example with capacity 8 and a 10-byte stream: a request for 16
        /// allocates the buffer, refills 8, copies 8, refills 2, copies 2, then refills 0, drops
        /// the stream and reports 10 with S_OK. The next request copies nothing and returns
        /// S_FALSE.
        /// </summary>
        private unsafe HResultCode Implementation__Read(void* pv, uint cb, uint* pcbRead)
        {
            HResultCode hr = HResultCode.S_OK;

            lock (m_guard)
            {
                // Check if this object is applicable for work
                if (false == m_ok)
                {
                    // This throw comes before the try below, so it reaches the caller through
                    // Read's catch without going through the m_ok handler.
                    Helper__ThrowError__PreviousCallWasFinishedByError();
                }

                // Prepare a guaranteed catch region
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // A cb of zero skips the loop and returns S_OK, or S_FALSE if the stream is
                    // already finished.
                    uint cb_remaining = cb;

                    byte* buffer_ptr = (byte*)pv;

                    while (cb_remaining > 0)
                    {
                        // Prepare a data for output

                        if (m_buffer == null)
                        {
                            // the initial call

                            if (m_stream == null)
                            {
                                // the end of data was reached and the reading machine has completed its work
                                break;
                            }

                            // A new buffer holds no data, so control falls past the else-if into
                            // the refill step below.
                            m_buffer = new byte[this.m_buffer_capacity];
                        }
                        // regular call
                        else if (m_data_pos < m_data_size)
                        {
                            // The difference is positive because m_data_pos < m_data_size in this
                            // branch.
                            uint cb_need_to_copy = ToUnsigned.Exec(m_data_size - m_data_pos);
                            if (cb_remaining < cb_need_to_copy)
                            {
                                cb_need_to_copy = cb_remaining;
                            }

                            // copy data from the buffer

                            fixed (byte* buffer_mem = m_buffer)
                            {
                                // Copies the whole block in one call; buffer_ptr then advances, so
                                // the next portion lands right after this one.
                                MemoryUtils.MoveMemory(buffer_ptr, buffer_mem + m_data_pos, cb_need_to_copy);

                                buffer_ptr += cb_need_to_copy;
                                cb_remaining -= cb_need_to_copy;
                                // The cast fits in int because the copied amount is at most
                                // m_data_size - m_data_pos.
                                m_data_pos += (int)cb_need_to_copy;

                                // Goes back to the loop test; the refill below runs only after the
                                // window drains or right after allocation.
                                continue;

                            } // eo fixed (byte* buffer_mem = m_buffer)

                        } // eo else if (m_data_pos < m_data_size)


                        // Get a new portion from the stream

                        m_data_pos = 0;
                        m_data_size = 0;

                        // Stream.Read may return fewer bytes than requested, and returns 0 only at
                        // end of stream.
                        int actual_readed = m_stream.Read(m_buffer, 0, m_buffer.Length);
                        // A count larger than the buffer would break the window, so it is raised
                        // as a stream failure, which also clears m_ok.
                        if (m_buffer.Length < actual_readed)
                        {
                            Helper__ThrowError__StreamWorksIncorrectly(actual_readed, m_buffer.Length);
                        }
                        if (actual_readed == 0)
                        {
                            // Puts the object in its finished state; the stream is only released
                            // here, not disposed.
                            m_stream = null;
                            m_buffer = null;

                            // the end of data was reached and the reading machine has completed its work
                            break;
                        }

                        m_data_size = actual_readed;
                    }

                    // Calculate the amount of bytes actually copied
                    var actual_read = cb - cb_remaining;

                    // Return the actual amount of bytes written to the output buffer to the caller
                    // Even if an error occurs, this value can have a nonzero value
                    if ((UIntPtr)pcbRead != UIntPtr.Zero)
                    {
                        *pcbRead = actual_read;
                    }

                    // S_FALSE means nothing was copied and the stream is gone; a short final read
                    // still returns S_OK with the smaller count.
                    if (cb == cb_remaining && m_stream == null)
                    {
                        // the end of data was reached while reading
                        hr = HResultCode.S_FALSE;
                    }
                } // eo try
                catch
                {
                    // The window may be half updated, so the object is marked broken before the
                    // exception goes on to Read's catch.
                    m_ok = false;
                    throw;
                }
            } // eo lock

            // on finishing successfully
            return hr;
        }

        private unsafe HResultCode Implementation__Write(void* pv, uint cb, uint* pcbWritten)
        {
            return HResultCode.E_NOTIMPL;
        }

        #endregion // work

        #region error helper functions

        /// <summary>
        /// Builds an out-of-range error record carrying the rejected capacity and passes it to
        /// throw_sys_error.
        /// </summary>
        private static void Helper__ThrowArgError__WrongBufferCapacity(object buffer_capacity)
        {
            t_com_error_record err_rec = new t_com_error_record(
                    HResultCode.COR_E_ARGUMENTOUTOFRANGE,
                    com_err_src_id.oledb__nobj__TSequentialStream_For_Stream,
                    com_err_msg_id.wrong_buffer_capacity_1);

            err_rec.push_object(buffer_capacity);

            com.throw_sys_error.argument_out_of_range(err_rec, "buffer_capacity", buffer_capacity);
        }

        private static void Helper__ThrowError__PreviousCallWasFinishedByError()
        {
            var error = new t_com_error(
                    HResultCode.E_FAIL,
                    com_err_src_id.oledb__nobj__TSequentialStream_For_Stream,
                    com_err_msg_id.prev_call_was_finished_by_error_0);

            error.raise();
        }

        /// <summary>
        /// Pushes the count the stream returned and the buffer size as the two message arguments,
        /// then raises the error.
        /// </summary>
        private static void Helper__ThrowError__StreamWorksIncorrectly(int actual_readed, int buffer_size)
        {
            var error = new t_com_error(
                    HResultCode.E_FAIL,
                    com_err_src_id.oledb__nobj__TSequentialStream_For_Stream,
                    com_err_msg_id.stream_read_works_incorrectly_2);

            error.push(actual_readed)
                 .push(buffer_size)
                 .raise();
        }

        #endregion // error helper functions

    } // eo internal sealed class TSequentialStream_For_Stream : ISequentialStream

} // eo namespace fendevio.lib.oledb.native_obj
