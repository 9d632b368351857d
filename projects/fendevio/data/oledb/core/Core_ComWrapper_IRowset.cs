/*
 * Wraps an OLE DB IRowset pointer obtained through QueryInterface and walks its rows. Rows come in
 * blocks of handles, which IRowset::GetNextRows writes into one preallocated native buffer.
 * FromComponent queries the interface, allocates the buffer and binds GetData, GetNextRows and
 * ReleaseRows from the vtable. HasRows, Read and GetData then share three pieces of state: the
 * current-row handle, the read index and two block descriptors. Buffer 0 is the block being read;
 * HasRows may prefetch into buffer 1 while buffer 0's handles are still held, and Read releases
 * buffer 0 before swapping in buffer 1 or fetching again. ReleaseHandle gives back any held row
 * handles before it frees the buffer.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.lib.win32;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_ComWrapper_IRowset
            : t_com_ptr_wrapper
    {
        /// <summary>
        /// Slot numbers follow the IRowset vtable order: the three IUnknown methods come first,
        /// then AddRefRows, GetData, GetNextRows, ReleaseRows and RestartPosition.
        /// </summary>
        private const uint InterfaceMethodIdx_QueryInterface = 0;
        private const uint InterfaceMethodIdx_AddRef = 1;
        private const uint InterfaceMethodIdx_Release = 2;

        private const uint InterfaceMethodIdx_AddRefRows = 3;
        private const uint InterfaceMethodIdx_GetData = 4;
        private const uint InterfaceMethodIdx_GetNextRows = 5;
        private const uint InterfaceMethodIdx_ReleaseRows = 6;
        private const uint InterfaceMethodIdx_RestartPosition = 7;

        /// <summary>
        /// The marshaller fills ppInterface with a new wrapper that owns the returned interface
        /// pointer; FromComponent then completes that wrapper.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
            [In] nint pThis,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            out Core_ComWrapper_IRowset ppInterface
        );

        /// <summary>
        /// cRows is signed. prghRows goes in pointing at one of this object's handle arrays, so the
        /// provider writes the handles there, and it may come back changed.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IRowset__GetNextRows(
            [In] nint pThis,
            [In] nuint hReserved,
            [In] nint lRowsOffset,
            [In] nint cRows,
            out nuint pcRowsObtained,
            [In, Out] ref nint prghRows
        );

        /// <summary>
        /// rgRowOptions is always passed as zero. rgRefCounts and rgRowStatus receive per-row
        /// output in the shared scratch arrays, which nothing here reads back.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IRowset__ReleaseRows(
            [In] nint pThis,
            [In] nuint cRows,
            [In] nint rghRows,
            [In] nint rgRowOptions,
            [In] nint rgRefCounts,
            [In] nint rgRowStatus
        );

        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IRowset__GetData(
            [In] nint pThis,
            [In] nuint hRow,
            [In] nuint hAccessor,
            [In] nint pData
        );

        /// <summary>
        /// Describes one block of row handles inside m_pBuffer: ptr is the block's fixed start, and
        /// count is the number of handles the provider last put there, zero when the block holds
        /// none.
        /// </summary>
        private struct tagHRowBuffer
        {
            public nuint count;
            public nint ptr;

            /// <summary>
            /// There is no bounds check here; callers keep index below count. With an 8-byte HROW,
            /// index 3 reads at byte offset 24.
            /// </summary>
            public nuint this[nuint index]
            {
                get
                {
                    ulong byteOffset = UIntPtrUtils.ToNumeric(index) * DBStructProps.SizeOf__HROW;
                    return DBMarshal.Read__HROW(ptr, byteOffset);
                }
            }
        }

        /// <summary>
        /// Set by FromComponent and used to build call contexts and to clear COM error info in
        /// ReleaseHandle; it is cleared on release.
        /// </summary>
        private IComApiProvider m_ComApiProvider;

        // делегаты интерфейса IRowset
        private IRowset__GetData m_IRowset__GetData;
        private IRowset__GetNextRows m_IRowset__GetNextRows;
        private IRowset__ReleaseRows m_IRowset__ReleaseRows;

        // дескриптор текущей строки, она может не быть загружена из источника данных.
        private nuint? m_hCurrentRow = null;

        // --- следующие поля IRowset::GetNextRows

        // сколько дескрипторов успели прочитать
        private nuint m_cReadedHRows = UIntPtr.Zero;

        /// <summary>
        /// One native allocation holds both handle blocks and the ReleaseRows scratch arrays; every
        /// other buffer pointer field points into it.
        /// </summary>
        private nint m_pBuffer = IntPtr.Zero;                     // буфер для прочитанных данных
        /// <summary>
        /// Capacity of each handle block, equal to the ReadRowBlockSize given to FromComponent.
        /// </summary>
        private nuint m_Buffer_szHRows = UIntPtr.Zero;            // сколько строк может прочитать GetNextRows за один вызов

        // описание буферов, которые содержат прочитанные дескрипторы строк
        private tagHRowBuffer m_Buffer_HRows_0;
        /// <summary>
        /// Buffer 0 is always the block Read takes handles from, indexed by m_cReadedHRows. Buffer
        /// 1 only holds a block prefetched by HasRows until Read swaps it in.
        /// </summary>
        private tagHRowBuffer m_Buffer_HRows_1;

        // буферы для вызова ReleaseRows
        private nint m_Buffer_pRefCounts;
        /// <summary>
        /// Both blocks share these arrays, since ReleaseRows is called for one block at a time.
        /// </summary>
        private nint m_Buffer_pRowStatus;

        /// <summary>
        /// The interop marshaller creates instances through this constructor for QueryInterface's
        /// out parameter; buffers and delegates are filled in afterwards.
        /// </summary>
        private Core_ComWrapper_IRowset()
        {
        }

        /// <summary>
        /// Must run before any GetNextRows call, because the blocks' ptr fields are fixed here and
        /// never move. The allocation sits in a finally block, so an asynchronous exception cannot
        /// leave memory allocated but not recorded in m_pBuffer.
        /// </summary>
        private void FinallConstructor__AllocateBuffers(uint ReadRowBlockSize)
        {
            // .usecase 0. фиксируем, сколько памяти выделить
            var MemoryMap = Helper__CalcBufferMemoryMap(ReadRowBlockSize);

            // .usecase 1. выделяем
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            { /* no async exceptions here, please */ }
            finally
            { m_pBuffer = MemoryUtils.AllocMemory(MemoryMap.TotalMemSize); }

            // .usecase 1.5. выдаем указатели на память
            m_Buffer_szHRows = MemoryMap.cHRows;

            m_Buffer_HRows_0.ptr = MarshalHelper.MakePtr(m_pBuffer, MemoryMap.Offset_hRows_0);
            m_Buffer_HRows_1.ptr = MarshalHelper.MakePtr(m_pBuffer, MemoryMap.Offset_hRows_1);

            m_Buffer_pRefCounts = MarshalHelper.MakePtr(m_pBuffer, MemoryMap.Offset_RefCounts);
            m_Buffer_pRowStatus = MarshalHelper.MakePtr(m_pBuffer, MemoryMap.Offset_RowStatus);
        }

        private struct tagBufferMemoryMap
        {
            public nuint cHRows;
            public nuint Offset_hRows_0;
            public nuint Offset_hRows_1;
            public nuint Offset_RefCounts;
            public nuint Offset_RowStatus;
            public nuint TotalMemSize;
        }

        /// <summary>
        /// Queries Component for IRowset and builds a ready wrapper. outErrorCode gets the
        /// QueryInterface result. On failure, whatever QueryInterface returned is handed back
        /// without buffers or bound methods, so callers must check the code. ReadRowBlockSize sets
        /// how many handles each GetNextRows call requests.
        /// </summary>
        public static Core_ComWrapper_IRowset FromComponent(
            IComApiProvider comApiProvider,
            t_com_ptr_wrapper Component,
            out HResultCode outErrorCode,
            uint ReadRowBlockSize
        )
        {
            var outErrorCode0 = HResultCode.E_FAIL;
            Core_ComWrapper_IRowset retval = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                bool added_ref = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Holds a reference on Component so its pointer cannot be released while
                    // QueryInterface runs; the finally below drops it whether or not the call
                    // succeeds.
                    Component.DangerousAddRef(ref added_ref);
                    var vtbl_binder = new t_com_vtbl_binder(Component);

                    IUnknown__QueryInterface prep__IUnknown__QueryInterface = vtbl_binder
                        .BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);

                    // Calling from the finally block keeps a thread abort from separating the
                    // native call from storing its result in retval.
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    { /* no async exceptions here, please */ }
                    finally { outErrorCode0 = prep__IUnknown__QueryInterface(Component.DangerousGetHandle(), StdOleDbIID.IID_IRowset, out retval); }
                }
                finally { if (added_ref) Component.DangerousRelease(); }

                // Buffers are allocated before binding. Once m_pBuffer is set, IsInvalid is false,
                // so the catch below still frees the buffer through Dispose if binding throws.
                if (outErrorCode0.succeeded() && !(retval.IsInvalid))
                {
                    // .usecase 1. наивно заполняем данные напрямую
                    retval.m_ComApiProvider = comApiProvider;
                    retval.FinallConstructor__AllocateBuffers(ReadRowBlockSize);

                    var vtbl_binder = new t_com_vtbl_binder(retval);

                    // .usecase 2. связываем вызовы
                    vtbl_binder.BindToMethod<IRowset__GetData>(InterfaceMethodIdx_GetData, out retval.m_IRowset__GetData);
                    vtbl_binder.BindToMethod<IRowset__GetNextRows>(InterfaceMethodIdx_GetNextRows, out retval.m_IRowset__GetNextRows);
                    vtbl_binder.BindToMethod<IRowset__ReleaseRows>(InterfaceMethodIdx_ReleaseRows, out retval.m_IRowset__ReleaseRows);
                }
            }
            catch { DisposeUtils.Exec(retval); throw; }

            outErrorCode = outErrorCode0;
            return retval;
        }

        /// <summary>
        /// Holds a handle reference for the whole call, so ReleaseHandle cannot free the buffers
        /// midway; DangerousAddRef throws if the wrapper is already closed.
        /// </summary>
        public bool HasRows(OleDbConnection Connection2)
        {
            bool retval;
            bool is_ref_added = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref is_ref_added);
                retval = Implementation__HasRows(Connection2);
            }
            finally { if (is_ref_added) DangerousRelease(); }

            return retval;
        }

        /// <summary>
        /// Moves to the next row and sets the current-row handle, returning false at the end of the
        /// rowset. Every path that returns normally sets ReadWasExecuted to true; if an exception
        /// escapes, it keeps the caller's value.
        /// </summary>
        public bool Read(OleDbConnection Connection2, ref /*out*/ bool ReadWasExecuted)
        {
            bool retval;
            bool is_ref_added = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref is_ref_added);
                retval = Implementation__Read(Connection2, ref ReadWasExecuted);
            }
            finally { if (is_ref_added) DangerousRelease(); }

            return retval;
        }

        /// <summary>
        /// Fills pData through the given accessor for the row that Read last selected;
        /// m_hCurrentRow.Value throws InvalidOperationException when no row is current. The HRESULT
        /// is only recorded in call_ctx through EvAfterCall, and stays E_UNEXPECTED if the call
        /// never returns. Nothing is raised here, so the caller must inspect call_ctx.
        /// </summary>
        public void GetData(t_com_call_ctx call_ctx, nuint hAccessor, nint pData)
        {
            // реализация метода :
            // IRowset::GetData(hRow, hAccessor, &Data);

            bool is_ref_added = false;
            var hr = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref is_ref_added);

                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { /* no async exceptions here, please */ }
                finally
                {
                    call_ctx.EvBeforeCall();
                    try
                    {
                        hr = m_IRowset__GetData.Invoke(
                            DangerousGetHandle(),
                            m_hCurrentRow.Value,
                            hAccessor,
                            pData
                        );
                    }
                    finally { call_ctx.EvAfterCall(hr); }
                }
            }
            finally { if (is_ref_added) DangerousRelease(); }

            return;
        }

        /// <summary>
        /// Null when no row is current: before the first Read, after a Read that returned false, or
        /// after ResetCurrentHRow.
        /// </summary>
        public nuint? GetCurrentHRow()
        {
            return m_hCurrentRow;
        }

        /// <summary>
        /// Only forgets the handle; the row handle itself stays held until Read releases its block.
        /// </summary>
        public void ResetCurrentHRow()
        {
            Helper__ResetCurrentHRow();
        }

        /// <summary>
        /// Tells whether Read will find a row, fetching a block if needed. No call is made when
        /// buffer 0 has unread handles or buffer 1 already holds a prefetch. Otherwise, an empty
        /// buffer 0 receives the block. A fully read buffer 0 keeps its handles, since the current
        /// row still uses them, and the new block goes to buffer 1 for Read to swap in.
        /// </summary>
        private bool Implementation__HasRows(OleDbConnection Connection2)
        {
            // считываем из буфера 0
            if (m_cReadedHRows < m_Buffer_HRows_0.count)
                return true;

            // иначе считываем из буфера 1
            if (m_Buffer_HRows_1.count != UIntPtr.Zero)
                return true;

            using var call_ctx = new t_com_call_ctx_std(m_ComApiProvider);

            if (m_Buffer_HRows_0.count == UIntPtr.Zero)
            {
                Helper__GetRows(call_ctx, Connection2, ref m_Buffer_HRows_0);
                return m_Buffer_HRows_0.count != UIntPtr.Zero;
            }
            else
            {
                Helper__GetRows(call_ctx, Connection2, ref m_Buffer_HRows_1);
                return m_Buffer_HRows_1.count != UIntPtr.Zero;
            }
        }

        /// <summary>
        /// Example with a block size of 2. The first Read finds buffer 0 empty, releases nothing,
        /// fetches rows A and B, returns A and sets the index to 1. The second Read returns B and
        /// sets the index to 2. The third releases A and B, then either swaps in a block prefetched
        /// by HasRows or fetches a new one.
        /// </summary>
        private bool Implementation__Read(OleDbConnection Connection2, ref /*out*/ bool ReadWasExecuted)
        {
            // The previous handle is dropped first because the block it belongs to may be released
            // below.
            Helper__ResetCurrentHRow();

            // считываем из буфера 0
            if (m_cReadedHRows < m_Buffer_HRows_0.count)
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { /* no async exceptions here, please */ }
                finally
                {
                    m_hCurrentRow = m_Buffer_HRows_0[m_cReadedHRows];
                    // The current handle and the index change together in this finally block, so
                    // an asynchronous exception cannot leave them out of step.
                    m_cReadedHRows = UIntPtrUtils.ToUIntPtr(UIntPtrUtils.ToNumeric(m_cReadedHRows) + 1);
                    ReadWasExecuted = true;
                }

                return true;
            }

            using var call_ctx = new t_com_call_ctx_std(m_ComApiProvider);
            // Every handle in buffer 0 has been read by now, so the whole block is given back
            // before the slot is refilled or swapped; this does nothing while buffer 0 is empty.
            Helper__ReleaseRows(call_ctx, Connection2); // отвязка предыдущего буфера

            // если 1-ый буфер открыт, мы можем отдать вызывающей программе его содержимое
            if (m_Buffer_HRows_1.count != UIntPtr.Zero)
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { /* no async exceptions here, please */ }
                finally
                {
                    // Swapping the descriptors, rather than copying handles, moves the prefetched
                    // block into slot 0. The released block, now with count zero, becomes buffer
                    // 1, ready for the next prefetch.
                    var curr_buffer = m_Buffer_HRows_0;
                    m_Buffer_HRows_0 = m_Buffer_HRows_1;
                    m_Buffer_HRows_1 = curr_buffer;

                    m_hCurrentRow = m_Buffer_HRows_0[UIntPtr.Zero];
                    // Row 0 of the new block is handed out here, so the next unread index is 1.
                    m_cReadedHRows = 1;

                    ReadWasExecuted = true;
                }

                return true;
            }

            // пытаемся прочитать свежий буфер
            Helper__GetRows(call_ctx, Connection2, ref m_Buffer_HRows_0);

            // не нашли больше
            if (m_Buffer_HRows_0.count == UIntPtr.Zero)
            {
                // End of rowset: the read itself completed, so ReadWasExecuted is still set. With
                // no current row, GetData cannot be used until a later Read succeeds.
                ReadWasExecuted = true;
                return false;
            }
            else
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { /* no async exceptions here, please */ }
                finally
                {
                    m_hCurrentRow = m_Buffer_HRows_0[UIntPtr.Zero];
                    m_cReadedHRows = 1;
                    ReadWasExecuted = true;
                }

                return true;
            }
        }

        /// <summary>
        /// Lays out one allocation in this order: handle block 0, handle block 1, ref-count array
        /// and row-status array, each with cHRows entries. The last two start at offsets aligned to
        /// DBStructProps.MemoryAlign. Example with an 8-byte HROW and cHRows of 10: block 1 starts
        /// at 80, the handle blocks end at 160, and the ref-count array starts at 160 rounded up to
        /// the alignment.
        /// </summary>
        private static tagBufferMemoryMap Helper__CalcBufferMemoryMap(uint cHRows)
        {
            var outcome = default(tagBufferMemoryMap);

            outcome.cHRows = UIntPtrUtils.ToUIntPtr(cHRows);
            ulong MaxValue = UIntPtrUtils.MaxValue; // UIntPtr.MaxValue
            ulong Offset = UIntPtrUtils.Zero;

            outcome.Offset_hRows_0 = UIntPtrUtils.ToUIntPtr(Offset);

            // Written as (MaxValue - Offset) / size < count so that the check itself cannot
            // overflow, which multiplying count by size first could.
            if ((MaxValue - Offset) / DBStructProps.SizeOf__HROW < cHRows)
                Helper__ThrowError_MemSizeOverflow();
            Offset += UIntPtrUtils.nMult(cHRows, DBStructProps.SizeOf__HROW);

            outcome.Offset_hRows_1 = UIntPtrUtils.ToUIntPtr(Offset);

            if ((MaxValue - Offset) / DBStructProps.SizeOf__HROW < cHRows)
                Helper__ThrowError_MemSizeOverflow();
            Offset += UIntPtrUtils.nMult(cHRows, DBStructProps.SizeOf__HROW);

            // выравнивание
            if (!AlignMemSize.Exec(ref Offset, DBStructProps.MemoryAlign))
                Helper__ThrowError_MemSizeOverflow();

            outcome.Offset_RefCounts = UIntPtrUtils.ToUIntPtr(Offset);

            if ((MaxValue - Offset) / DBStructProps.SizeOf__DBREFCOUNT < cHRows)
                Helper__ThrowError_MemSizeOverflow();
            Offset += UIntPtrUtils.nMult(cHRows, DBStructProps.SizeOf__DBREFCOUNT);

            // выравнивание
            if (!AlignMemSize.Exec(ref Offset, DBStructProps.MemoryAlign))
                Helper__ThrowError_MemSizeOverflow();

            outcome.Offset_RowStatus = UIntPtrUtils.ToUIntPtr(Offset);

            if ((MaxValue - Offset) / DBStructProps.SizeOf__DBROWSTATUS < cHRows)
                Helper__ThrowError_MemSizeOverflow();
            Offset += UIntPtrUtils.nMult(cHRows, DBStructProps.SizeOf__DBROWSTATUS);

            outcome.TotalMemSize = UIntPtrUtils.ToUIntPtr(Offset);
            return outcome;
        }

        /// <summary>
        /// Gives back every handle in buffer 0 and empties the block; when it holds none, it
        /// returns without a call or a result check. Count and index are zeroed before the native
        /// call, so ReleaseHandle will not release the same handles again even if the call fails or
        /// throws. The recorded result then goes to
        /// OleDbConnection.Dangerous__ProcessResult_And_Throw.
        /// </summary>
        private void Helper__ReleaseRows(t_com_call_ctx_std call_ctx, OleDbConnection Connection2)
        {
            if (m_Buffer_HRows_0.count == UIntPtr.Zero)
                return;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            { /* no async exceptions here, please */ }
            finally
            {
                nuint output_release_counter = m_Buffer_HRows_0.count;

                m_cReadedHRows = UIntPtr.Zero;
                m_Buffer_HRows_0.count = UIntPtr.Zero;

                var outputErrorCode = HResultCode.E_UNEXPECTED;

                call_ctx.EvBeforeCall();
                try
                {
                    outputErrorCode = m_IRowset__ReleaseRows.Invoke
                    (
                        DangerousGetHandle(),
                        output_release_counter,
                        m_Buffer_HRows_0.ptr,
                        IntPtr.Zero,
                        m_Buffer_pRefCounts,
                        m_Buffer_pRowStatus
                    );
                }
                finally { call_ctx.EvAfterCall(outputErrorCode); }
            }

            OleDbConnection.Dangerous__ProcessResult_And_Throw
            (
                call_ctx,
                Connection2,
                ErrSourceID.OleDbDataReader,
                ErrMessageID.data_reader__release_hrows__by_reason_1
            );
        }

        /// <summary>
        /// Requests m_Buffer_szHRows handles from the current position into HRowBuffer's fixed
        /// array and sets its count. Three problems each become an OleDbException: a provider
        /// error, the provider writing to its own array, or a returned count above the request.
        /// They are appended into one exception and raised together after the call.
        /// </summary>
        private void Helper__GetRows(
            t_com_call_ctx_std call_ctx,
            OleDbConnection Connection2,
            ref tagHRowBuffer HRowBuffer
        )
        {
            nuint pcRowsObtained_proposed = m_Buffer_szHRows;
            nuint cRowsObtained_actual = UIntPtr.Zero;

            bool pfn_was_changed = false;
            nint pfn = HRowBuffer.ptr;

            HResultCode hr = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            { /* no async exceptions here, please */ }
            finally
            {
                call_ctx.EvBeforeCall();
                try
                {
                    // A zero lRowsOffset continues right after the last fetched row; adding the
                    // requested count to zero converts it to the signed parameter type.
                    hr = m_IRowset__GetNextRows.Invoke
                    (
                        DangerousGetHandle(),
                        UIntPtr.Zero,                    // (не используется).
                        default,                       // чтение ведется с текущей строки
                        IntPtrUtils.Add(IntPtr.Zero, pcRowsObtained_proposed),
                        out cRowsObtained_actual,
                        ref pfn
                    );

                    // Example: asked for 10 rows and told 12, the count is left unchanged, and the
                    // error below records 12 and then 10.
                    if (cRowsObtained_actual > pcRowsObtained_proposed)
                        pfn_was_changed = true;
                    else
                        HRowBuffer.count = cRowsObtained_actual;
                }
                finally { call_ctx.EvAfterCall(hr); }
            }

            OleDbException? buffered_error = null;

            // DB_S_ENDOFROWSET without error info only means fewer rows, or none, were left, so it
            // is not turned into an error.
            if (Helper__GetRows__NeedToProcessResultCode(call_ctx))
                buffered_error = OleDbConnection.Dangerous__ProcessResult
                (
                    call_ctx,
                    Connection2,
                    ErrSourceID.OleDbDataReader,
                    ErrMessageID.data_reader__get_next_hrows__by_reason_1
                );

            // The provider got this array through prghRows; a different pointer on return means
            // the handles were written somewhere else.
            if (pfn != HRowBuffer.ptr)
            {
                var e = new OleDbException
                (
                    HResultCode.E_FAIL,
                    ErrSourceID.Core_DataReader__FromRowset,
                    ErrMessageID.data_reader__bug_check__provider_alloc_new_buffer_for_hrows_0
                );
                OleDbException.Append(ref buffered_error, e);
            }

            if (pfn_was_changed)
            {
                var e = new OleDbException
                (
                    HResultCode.E_FAIL,
                    ErrSourceID.Core_DataReader__FromRowset,
                    ErrMessageID.data_reader__bug_check__provider_return_wrong_row_count_2
                );
                e.push(cRowsObtained_actual);
                e.push(pcRowsObtained_proposed);
                OleDbException.Append(ref buffered_error, e);
            }

            if (buffered_error != null)
                buffered_error.raise();

            return;
        }

        /// <summary>
        /// True when error info was recorded, or when the result is anything other than
        /// DB_S_ENDOFROWSET, S_OK included.
        /// </summary>
        private static bool Helper__GetRows__NeedToProcessResultCode(t_com_call_result call_result)
        {
            if (call_result.UnkErrorInfo != null)
                return true;

            return call_result.ResultErrorCode != HResultCode.DB_S_ENDOFROWSET;
        }

        private void Helper__ResetCurrentHRow()
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            { /* no async exceptions here, please */ }
            finally { m_hCurrentRow = null; }
        }

        private static void Helper__ThrowError_MemSizeOverflow()
        {
            ThrowSysError.overflow_memory_size(ErrSourceID.Core_ComWrapper_IRowset);
        }

        /// <summary>
        /// Reports the handle as valid while the native buffer is still allocated, so that
        /// ReleaseHandle runs and frees it even when the base reports the interface pointer as
        /// invalid.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                if (m_pBuffer != IntPtr.Zero)
                    return false;

                return base.IsInvalid;
            }
        }

        /// <summary>
        /// Both handle blocks are released through the interface before the buffer holding their
        /// arrays is freed, and both happen before base.ReleaseHandle. ReleaseRows results are
        /// ignored, and the error info they leave is cleared. The delegates are only invoked when a
        /// block holds handles, which can only happen after FromComponent has bound them.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            if (m_Buffer_HRows_0.count != UIntPtr.Zero)
            {
                nuint cRows_0 = m_Buffer_HRows_0.count;

                m_hCurrentRow = null;
                m_cReadedHRows = UIntPtr.Zero;
                m_Buffer_HRows_0.count = UIntPtr.Zero;
                try { m_IRowset__ReleaseRows.Invoke(handle, cRows_0, m_Buffer_HRows_0.ptr, IntPtr.Zero, m_Buffer_pRefCounts, m_Buffer_pRowStatus); }
                finally { ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider); }
            }

            if (m_Buffer_HRows_1.count != UIntPtr.Zero)
            {
                nuint cRows_1 = m_Buffer_HRows_1.count;
                m_Buffer_HRows_1.count = UIntPtr.Zero;
                try { m_IRowset__ReleaseRows.Invoke(handle, cRows_1, m_Buffer_HRows_1.ptr, IntPtr.Zero, m_Buffer_pRefCounts, m_Buffer_pRowStatus); }
                finally { ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider); }
            }

            // отключение или пересброс буферов

            if (m_pBuffer != IntPtr.Zero)
            {
                nint pMemBuffer = m_pBuffer;

                m_pBuffer = IntPtr.Zero;
                m_Buffer_szHRows = UIntPtr.Zero;

                m_Buffer_HRows_0.ptr = IntPtr.Zero;
                m_Buffer_HRows_1.ptr = IntPtr.Zero;

                m_Buffer_pRefCounts = IntPtr.Zero;
                m_Buffer_pRowStatus = IntPtr.Zero;

                MemoryUtils.FreeMemory(pMemBuffer);
            }

            // отключение или пересброс делегатов

            m_IRowset__GetData = null;
            m_IRowset__GetNextRows = null;
            m_IRowset__ReleaseRows = null;

            m_ComApiProvider = null;
            return base.ReleaseHandle();
        }
    }
}
