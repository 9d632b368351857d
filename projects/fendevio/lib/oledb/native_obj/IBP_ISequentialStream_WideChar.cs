/*
 * Presents a .NET TextReader to native callers as a wide-character sequential stream. The factory
 * builds the internal adapter. Each native Read clears error info and checks its pointers, then
 * runs a buffered read under a lock and turns any exception into an HRESULT. Characters are pulled
 * from the reader into a private buffer of the given capacity and handed out across calls, so one
 * request may mix leftovers from an earlier refill with new data. When the reader returns zero
 * characters the adapter drops it and later reads report S_FALSE; once any read throws, every
 * later read fails.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using fendevio.lib.win32;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.oledb.native;

namespace fendevio.lib.oledb.native_obj
{
    public static class IBP_TSequentialStream_WideChar
    {
        /// <summary>
        /// The null provider, null reader and non-positive capacity cases are rejected by the
        /// adapter's constructor, not here.
        /// </summary>
        public static fendevio.lib.oledb.native.IBP_ISequentialStream_WideChar Create(
                    IComApiProvider comApiProvider,
                    TextReader text_reader,
                    int buffer_capacity)
        {
            return new IBP_TSequentialStream_WideChar_For_TextReader(comApiProvider, text_reader, buffer_capacity);
        }
    }
}

namespace fendevio.lib.oledb.native_obj
{
    using fendevio.lib.structure;
    using com_err_src_id = fendevio.lib.com.com_err_src_id;
    using com_err_msg_id = fendevio.lib.com.com_err_msg_id;

    internal sealed class IBP_TSequentialStream_WideChar_For_TextReader : fendevio.lib.oledb.native.IBP_ISequentialStream_WideChar
    {
        private const com_err_src_id c_err_src = com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader;

        private readonly IComApiProvider m_ComApiProvider;
        /// <summary>
        /// Set to null once the reader returns zero characters; a null reader together with a null
        /// buffer is the finished state.
        /// </summary>
        private TextReader m_text_reader;
        private readonly int m_buffer_capacity;

        /// <summary>
        /// Allocated on the first Read and dropped at end of data, so no buffer is held before
        /// reading starts or after it ends.
        /// </summary>
        private char[] m_buffer;
        /// <summary>
        /// The chars from m_data_pos up to m_data_size have been read from the reader but not yet
        /// handed out; the window is empty when the two are equal.
        /// </summary>
        private int m_data_size;
        private int m_data_pos;

        /// <summary>
        /// Lets only one caller at a time run Implementation__Read and update the buffer window.
        /// </summary>
        private readonly object m_guard = new object();
        /// <summary>
        /// Never set back to true, so one failed read makes every later read fail.
        /// </summary>
        private bool m_ok = true; // true, if no critical errors were registered in the last call

        public IBP_TSequentialStream_WideChar_For_TextReader(IComApiProvider comApiProvider, TextReader text_reader, int buffer_capacity)
        {
            if (comApiProvider == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader, "constructor", "comApiProvider");
            }
            if (text_reader == null)
            {
                com.throw_sys_error.argument_is_null(com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader, "constructor", "text_reader");
            }
            // A zero-length buffer would make every TextReader.Read refill return 0, which the
            // read loop takes as end of data.
            if (buffer_capacity <= 0)
            {
                Helper__ThrowArgError__WrongBufferCapacity(buffer_capacity);
            }

            this.m_ComApiProvider = comApiProvider;
            this.m_buffer_capacity = buffer_capacity;
            this.m_text_reader = text_reader;
        }

        #region ISequentialStream_WideChar Members

        public unsafe HResultCode Read([In] char* pchars, [In] UIntPtr cch, [In] UIntPtr* pcchRead)
        {
            // Clears error info left on the thread first, so the caller never sees an error record
            // from an earlier call.
            ErrorInfoUtils.ClearErrorInfo(this.m_ComApiProvider);

            // A null output buffer is accepted only when zero chars are requested.
            if (cch != UIntPtr.Zero && (UIntPtr)pchars == UIntPtr.Zero)
            {
                return HResultCode.E_INVALIDARG;
            }

            // Zeroed before any work, so a failure that happens before the count is written
            // reports 0 chars.
            if ((UIntPtr)pcchRead != UIntPtr.Zero)
            {
                *pcchRead = UIntPtr.Zero;
            }

            HResultCode hr = HResultCode.S_OK;

            // Prepare a guaranteed catch region
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                hr = this.Implementation__Read(pchars, cch, pcchRead);
            }
            // Catching all possible exceptions
            catch (Exception ex)
            {
                // No exception may cross the native boundary; RouteException maps it to the
                // returned HRESULT, tagged with this interface's IID.
                hr = ErrorUtils.RouteException(ex, Guid.Empty, StdOleDbIID.IID_IBP_ISequentialStream_WideChar);
            }

            // On completing successfully
            return hr;
        }

        public unsafe HResultCode Write([In] char* pchars, [In] UIntPtr cch, [In] UIntPtr* pcchWritten)
        {
            ErrorInfoUtils.ClearErrorInfo(this.m_ComApiProvider);

            if (cch != UIntPtr.Zero && (UIntPtr)pchars == UIntPtr.Zero)
            {
                return HResultCode.E_INVALIDARG;
            }

            if ((UIntPtr)pcchWritten != UIntPtr.Zero)
            {
                *pcchWritten = UIntPtr.Zero;
            }

            HResultCode hr = HResultCode.S_OK;

            // Prepare a guaranteed catch region
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                hr = this.Implementation__Write(pchars, cch, pcchWritten);
            }
            // Catching all possible exceptions
            catch (Exception ex)
            {
                hr = ErrorUtils.RouteException(ex, Guid.Empty, StdOleDbIID.IID_IBP_ISequentialStream_WideChar);
            }

            // On completing successfully
            return hr;
        }

        #endregion // ISequentialStream_WideChar Members

        #region work

        /// <summary>
        /// Alternates between copying what is left in m_buffer and refilling m_buffer from the
        /// reader, until the request is met or the reader is exhausted. Example with capacity 4 and
        /// a reader holding 6 chars: a request for 5 allocates the buffer, refills 4, copies 4,
        /// refills 2, copies 1 and reports 5 with S_OK. The next request for 5 copies the last 1,
        /// refills 0, drops the reader and reports 1 with S_OK. A third request copies nothing and
        /// returns S_FALSE.
        /// </summary>
        private unsafe HResultCode Implementation__Read(char* pchars, UIntPtr cch, UIntPtr* pcchRead)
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
                    // The requested count is held as ulong, so the arithmetic below does not
                    // depend on how wide UIntPtr is.
                    ulong cch_requested = UIntPtrUtils.ToNumeric(cch);

                    ulong cch_remaining = cch_requested;

                    char* buffer_ptr = pchars;

                    // A cch of zero skips the loop, so nothing is copied and the result is S_OK,
                    // or S_FALSE if the reader is already gone.
                    while (cch_remaining > 0)
                    {
                        // Prepare a data for output

                        if (m_buffer == null)
                        {
                            // the initial call

                            if (m_text_reader == null)
                            {
                                // the end of data was reached and the reading machine has completed its work
                                break;
                            }

                            // A freshly allocated buffer holds no data, so control falls past the
                            // else-if into the refill step below.
                            m_buffer = new char[this.m_buffer_capacity];
                        }
                        // regular call
                        else if (m_data_pos < m_data_size)
                        {
                            // The difference is positive because m_data_pos < m_data_size in this
                            // branch.
                            uint cch_need_to_copy = ToUnsigned.Exec(m_data_size - m_data_pos);
                            if (cch_remaining < cch_need_to_copy)
                            {
                                // The narrowing is exact, because cch_remaining is smaller than a
                                // value that already fits in a uint.
                                NumericCast.Exec(out cch_need_to_copy, cch_remaining);
                            }

                            // copy data from the buffer

                            fixed (char* buffer_mem = m_buffer)
                            {
                                // buffer_ptr is the caller's output cursor; it keeps advancing
                                // across refills, so each portion lands right after the previous
                                // one.
                                var buffer_data_ptr = buffer_mem + m_data_pos;
                                var buffer_data_end = buffer_data_ptr + cch_need_to_copy;
                                while (buffer_data_ptr != buffer_data_end)
                                {
                                    *buffer_ptr++ = *buffer_data_ptr++;
                                }

                                cch_remaining -= cch_need_to_copy;
                                // The cast fits in int because cch_need_to_copy is at most
                                // m_data_size - m_data_pos.
                                m_data_pos += (int)cch_need_to_copy;

                                // Goes back to the loop test; the refill below runs only after the
                                // window is drained or right after allocation.
                                continue;

                            } // eo fixed (char* buffer_mem = m_buffer)

                        } // eo else if (m_data_pos < m_data_size)


                        // Get a new portion from the stream

                        m_data_pos = 0;
                        m_data_size = 0;

                        // Asks for a full buffer; TextReader.Read may return fewer chars than
                        // that, and returns 0 only at end of data.
                        int actual_readed = m_text_reader.Read(m_buffer, 0, m_buffer.Length);
                        // A count larger than the buffer would break the window, so it is raised
                        // as a reader failure, which also clears m_ok.
                        if (m_buffer.Length < actual_readed)
                        {
                            Helper__ThrowError__TextReaderWorksIncorrectly(actual_readed, m_buffer.Length);
                        }
                        if (actual_readed == 0)
                        {
                            // Puts the object in its finished state; the reader is only released
                            // here, not disposed.
                            m_text_reader = null;
                            m_buffer = null;

                            // the end of data was reached and the reading machine has completed its work
                            break;
                        }

                        m_data_size = actual_readed;
                    }

                    // Calculate the amount of chars actually copied
                    var actual_read = cch_requested - cch_remaining;

                    // Return the actual amount of chars written to the output buffer to the caller
                    // Even if an error occurs, this value can have a nonzero value
                    if ((UIntPtr)pcchRead != UIntPtr.Zero)
                    {
                        *pcchRead = UIntPtrUtils.ToUIntPtr(actual_read);
                    }

                    // S_FALSE only when nothing was copied and the reader is gone; a read that
                    // copies some chars and then hits the end returns S_OK with the shorter count.
                    if (cch_requested == cch_remaining && m_text_reader == null)
                    {
                        // the end of data was reached while reading
                        hr = HResultCode.S_FALSE;
                    }
                } // eo try
                catch
                {
                    // The buffer window may be half updated, so the object is marked broken before
                    // the exception goes on to Read's catch.
                    m_ok = false;
                    throw;
                }
            } // eo lock

            // on finishing successfully
            return hr;
        }

        private unsafe HResultCode Implementation__Write(char* pchars, UIntPtr cch, UIntPtr* pcchWritten)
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
                    com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader,
                    com_err_msg_id.wrong_buffer_capacity_1);

            err_rec.push_object(buffer_capacity);

            com.throw_sys_error.argument_out_of_range(err_rec, "buffer_capacity", buffer_capacity);
        }

        private static void Helper__ThrowError__PreviousCallWasFinishedByError()
        {
            var error = new t_com_error(
                    HResultCode.E_FAIL,
                    com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader,
                    com_err_msg_id.prev_call_was_finished_by_error_0);

            error.raise();
        }

        /// <summary>
        /// Pushes the count the reader returned and the buffer size as the two message arguments,
        /// then raises the error.
        /// </summary>
        private static void Helper__ThrowError__TextReaderWorksIncorrectly(int actual_readed, int buffer_size)
        {
            var error = new t_com_error(
                    HResultCode.E_FAIL,
                    com_err_src_id.oledb__nobj__IBP_TSequentialStream_WideChar_For_TextReader,
                    com_err_msg_id.text_reader_works_incorrectly_2);

            error.push(actual_readed)
                 .push(buffer_size)
                 .raise();
        }

        #endregion // error helper functions

    } // eo internal sealed class IBP_TSequentialStream_WideChar_For_TextReader : IBP_ISequentialStream_WideChar

} // eo namespace fendevio.lib.oledb.native_obj
