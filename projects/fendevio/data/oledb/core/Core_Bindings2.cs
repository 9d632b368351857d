/*
 * Holds a fixed-capacity list of column bindings tied to an OLE DB IAccessor pointer. It lays out
 * each binding's offsets in a data block and in a separate reference-data block, and creates and
 * releases the provider's accessor handle for the list. Callers use Create, then Add each binding,
 * then BuildOffsets. The sizes, IsEqualBindings, CreateDataBuffer and Dangerous_CreateAccessor all
 * read the offsets and sizes that BuildOffsets stores, so they must come after it. This wrapper
 * owns the accessor handle: the handle can be moved in from another instance, and ReleaseHandle
 * gives it back to the provider before the base release runs.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.structure;
using fendevio.lib.threading;
using fendevio.lib.com;
using fendevio.lib.interop;

using fendevio.lib.oledb;

namespace fendevio.data.oledb.core
{
    /// <summary>
    /// Derives from t_com_ptr_wrapper, so its lifetime follows SafeHandle rules: ReleaseHandle runs
    /// once, and only while IsInvalid is false.
    /// </summary>
    internal sealed class Core_Bindings2 : t_com_ptr_wrapper
    {
        private const ErrSourceID c_src_id = ErrSourceID.Core_Bindings2;          




        /// <summary>
        /// Kept only so ReleaseHandle can clear thread error info after releasing the accessor.
        /// </summary>
        private IComApiProvider m_ComApiProvider;

        /// <summary>
        /// A fixed array sized once by FinalConstructor; only the first m_Count slots are filled.
        /// </summary>
        private Core_Binding[] m_Items;
        private int m_Count;

        /// <summary>
        /// Read from the IAccessor at construction, so they can still be called after the caller's
        /// pIAccessor reference is dropped.
        /// </summary>
        private IAccessor.IAccessor__CreateAccessor m_IAccessor__CreateAccessor;
        private IAccessor.IAccessor__ReleaseAccessor m_IAccessor__ReleaseAccessor;

        /// <summary>
        /// Holds DBConst.InvalidAccesorHandle until Dangerous_CreateAccessor writes it or
        /// Dangerous_MoveAccessorHandle moves a handle in. It returns to invalid when the handle is
        /// moved away or released.
        /// </summary>
        private nuint m_hAccessor = DBConst.InvalidAccesorHandle;

        /// <summary>
        /// Totals computed by BuildOffsets; both stay zero until BuildOffsets runs, and after it
        /// they are zero for an empty list.
        /// </summary>
        private nuint m_BufferSizeForData = UIntPtr.Zero;
        private nuint m_BufferSizeForRefData = UIntPtr.Zero;




        /// <summary>
        /// Takes a temporary AddRef on pIAccessor so it stays alive while its raw pointer is copied
        /// into this wrapper and the two method delegates are read. The finally block drops only
        /// that temporary reference.
        /// </summary>
        private Core_Bindings2(IComApiProvider comApiProvider, IAccessor pIAccessor)
        {
            m_ComApiProvider = comApiProvider;

            bool LocationAdded = false;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
                pIAccessor.DangerousAddRef(ref LocationAdded);
                base.ConstructorCode_SetComPointer(pIAccessor.DangerousGetHandle());

                m_IAccessor__CreateAccessor = pIAccessor.Dangerous_Get_IAccessorCreateAccessor();
                m_IAccessor__ReleaseAccessor = pIAccessor.Dangerous_Get_IAccessorReleaseAccessor();
            }
            finally
            {
                // LocationAdded becomes true only if DangerousAddRef succeeded, so the release in
                // the finally block is paired with a real AddRef.
                if (LocationAdded)
                {
                    pIAccessor.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Fixes Capacity for good. A negative nCapacity throws OverflowException when the array is
        /// created.
        /// </summary>
        private void FinalConstructor(int nCapacity)
        {
            m_Items = new Core_Binding[nCapacity];
        }




        /// <summary>
        /// Construction happens in two stages. If FinalConstructor throws, the half-built wrapper
        /// is disposed at once so its COM pointer is not left open, and then the exception is
        /// rethrown.
        /// </summary>
        public static Core_Bindings2 Create(IComApiProvider comApiProvider, IAccessor pIAccessor, int nCapacity)
        {
            Core_Bindings2 temp = null;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
                temp = new Core_Bindings2(comApiProvider, pIAccessor);
                temp.FinalConstructor(nCapacity);
            }                
            catch
            {
                if (temp != null)
                {
                    temp.Dispose();
                }
                throw;
            }

            return temp;
        }

        /// <summary>
        /// Has no capacity check of its own. Adding past Capacity throws IndexOutOfRangeException
        /// from the array and leaves m_Count unchanged. Bindings added after BuildOffsets get no
        /// offsets until BuildOffsets runs again.
        /// </summary>
        public void Add(Core_Binding Binding)
        {
            m_Items[m_Count] = Binding;

            m_Count += 1;
        }

        public int Count
        {
            get { return m_Count; }
        }

        public int Capacity
        {
            get { return m_Items.Length; }
        }

        /// <summary>
        /// Indexes the array directly, so the index is checked against Capacity, not against Count.
        /// </summary>
        public Core_Binding this[int index]
        {
            get { return m_Items[index]; }
        }

        /// <summary>
        /// Keeps two running cursors, one for the data block and one for the reference-data block.
        /// For each binding, the data cursor is aligned to DBStructProps.MemoryAlign and becomes
        /// obBase. The header size is reserved, then cbMaxLen more bytes are reserved if the
        /// binding has a value part. Status, length and value offsets are obBase plus the fixed
        /// header offsets. Example, with an alignment of 8, a header of 16 bytes and a first
        /// cbMaxLen of 5: the first binding gets obBase 0 and the cursor ends at 21, so the second
        /// binding starts at 24.
        /// </summary>
        public void BuildOffsets()
        {
            ulong ui8Current = UIntPtrUtils.Zero;
            ulong ui8RefCurrent = UIntPtrUtils.Zero;

            ulong MaxValue = UIntPtrUtils.MaxValue;

            for (int current = 0, end = m_Count; current != end; current += 1)
            {
                Core_Binding Binding = m_Items[current];

                // AlignMemSize.Exec moves the cursor to the alignment boundary and returns false
                // when that would overflow. Aligning before setting obBase keeps every header on
                // the required boundary.
                if (! AlignMemSize.Exec(ref ui8Current, DBStructProps.MemoryAlign))
                {
                    Helper__ThrowError__MemoryOverflow();
                }
                Binding.Core__obBase = UIntPtrUtils.ToUIntPtr(ui8Current);

                // The check is written as MaxValue minus the cursor, so the test itself cannot
                // wrap. MaxValue is the nuint limit, so each total still fits in nuint on a 32-bit
                // process.
                if ((MaxValue - ui8Current) < DBStructProps.DBBINDDATAHEADER.SizeOf)
                {
                    Helper__ThrowError__MemoryOverflow();
                }
                ui8Current += DBStructProps.DBBINDDATAHEADER.SizeOf;

                Binding.obStatus = UIntPtrUtils.Add(Binding.Core__obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Status);

                // obLength is set only when the binding has a length part; otherwise it keeps
                // whatever value it had before.
                if (Binding.HasLengthPart())
                {
                    Binding.obLength = UIntPtrUtils.Add(Binding.Core__obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Length);
                }

                if (Binding.HasValuePart())
                {
                    Binding.obValue = UIntPtrUtils.Add(Binding.Core__obBase, DBStructProps.DBBINDDATAHEADER.OffsetOf__Value);
                    
                    ulong SizeOfValue = UIntPtrUtils.ToNumeric(Binding.cbMaxLen);

                    if ((MaxValue - ui8Current) < SizeOfValue)
                    {
                        Helper__ThrowError__MemoryOverflow();
                    }
                    ui8Current += SizeOfValue;
                }

                // Reference data goes in its own block and uses the binding's own
                // Core__cbRefValueAlign. Core__obRefValue is an offset from the start of that
                // block, not from the data block.
                if (Binding.Core__HasRefData())
                {
                    if (! AlignMemSize.Exec(ref ui8RefCurrent, Binding.Core__cbRefValueAlign))
                    {
                        Helper__ThrowError__MemoryOverflow();
                    }
                    Binding.Core__obRefValue = UIntPtrUtils.ToUIntPtr(ui8RefCurrent);

                    ulong SizeOfValue = UIntPtrUtils.ToNumeric(Binding.Core__cbRefValueSize);

                    if ((MaxValue - ui8RefCurrent) < SizeOfValue)
                    {
                        Helper__ThrowError__MemoryOverflow();
                    }
                    ui8RefCurrent += SizeOfValue;
                }
            }

            // Only the two totals are kept here; the per-binding offsets were already written into
            // each binding.
            m_BufferSizeForData = UIntPtrUtils.ToUIntPtr(ui8Current);
            m_BufferSizeForRefData = UIntPtrUtils.ToUIntPtr(ui8RefCurrent);
        }

        public nuint GetSizeOfData()
        {
            return m_BufferSizeForData;
        }

        public nuint GetSizeOfRefData()
        {
            return m_BufferSizeForRefData;
        }

        /// <summary>
        /// Two lists count as equal when the data-block sizes match, the counts match, and each
        /// pair of bindings at the same position passes Core_Binding.IsEqual. A null argument
        /// throws NullReferenceException.
        /// </summary>
        public bool IsEqualBindings(Core_Bindings2 Bindings)
        {
            if (m_BufferSizeForData != Bindings.m_BufferSizeForData)
            {
                return false;
            }

            int iColumnCount = Count;
            if (iColumnCount != Bindings.Count)
            {
                return false;
            }

            for (int iColumn = 0; iColumn != iColumnCount; iColumn += 1)
            {
                Core_Binding Column1 = this[iColumn];
                Core_Binding Column2 = Bindings[iColumn];

                if (! Column1.IsEqual(Column2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses both sizes from BuildOffsets. Calling it before BuildOffsets passes zero for both
        /// sizes.
        /// </summary>
        public Core_BindingDataBuffer CreateDataBuffer()
        {
            return Core_BindingDataBuffer.Create(m_BufferSizeForData, m_BufferSizeForRefData);
        }




        public bool Dangerous_HasAccessorHandle()
        {
            return m_hAccessor != DBConst.InvalidAccesorHandle;
        }

        public nuint Dangerous_GetAccessorHandle()
        {
            return m_hAccessor;
        }

        /// <summary>
        /// Copies m_Items into a native binding buffer and calls IAccessor::CreateAccessor with
        /// that buffer, the flags and the row size from BuildOffsets. The new handle is written
        /// straight into m_hAccessor. The HRESULT is not thrown here; it goes to
        /// call_ctx.EvAfterCall, and afterwards each binding's Core__Status is filled from the
        /// per-binding status array.
        /// </summary>
        public void Dangerous_CreateAccessor(t_com_call_ctx call_ctx, DBACCESSORFLAGS AccessorFlags)
        {
            // Starts as E_UNEXPECTED so that EvAfterCall reports a failure if the native call
            // throws before it assigns hresult.
            HResultCode hresult = HResultCode.E_UNEXPECTED;

            using (TDBBinding_Buffer2 BindingBuffer2 = TDBBinding_Buffer2.Create(this.m_Items))
            {
                RuntimeHelpers.PrepareConstrainedRegions();

                // The try block is empty and the work is done in the finally block of a
                // constrained region, so a thread abort cannot interrupt between the provider
                // creating the handle and that handle landing in m_hAccessor.
                try
                { }
                finally
                {
                    call_ctx.EvBeforeCall();
                    try
                    {
                        hresult = m_IAccessor__CreateAccessor(
                                handle,
                            (uint)AccessorFlags,
                            UIntPtrUtils.ToUIntPtr(BindingBuffer2.GetItemCount()),
                            BindingBuffer2.Dangerous__GetPtrToItems(),
                            m_BufferSizeForData,
                            out m_hAccessor,
                            BindingBuffer2.Dangerous__GetPtrToBindStatus()
                        );
                    }
                    finally
                    {
                        call_ctx.EvAfterCall(hresult);
                    }

                    nint pBindStatus = BindingBuffer2.Dangerous__GetPtrToBindStatus();
                    // Walks the first m_Count elements of the array. The status pointer
                    // advances by one DBBINDSTATUS for each element after the first.
                    for (int iElem = 0, NumElems = m_Count; iElem != NumElems; iElem += 1)
                    {
                        Core_Binding Binding = m_Items[iElem];

                        if (iElem != 0)
                        {
                            pBindStatus = MarshalHelper.MakePtr(pBindStatus, DBStructProps.SizeOf__DBBINDSTATUS);
                        }

                        // Statuses are copied whether or not the call succeeded, so each binding
                        // carries the status the provider wrote for it.
                        Binding.Core__Status = DBMarshal.DirectRead__DBBINDSTATUS(pBindStatus);
                    }
                }
            }
        }

        /// <summary>
        /// Takes the accessor handle from Bindings and stores it here, leaving Bindings with an
        /// invalid handle. The AddRef keeps Bindings from being released during the exchange.
        /// </summary>
        public void Dangerous_MoveAccessorHandle(Core_Bindings2 Bindings)
        {
            bool LocationAdded = false;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
                Bindings.DangerousAddRef(ref LocationAdded);

                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { }
                finally
                {
                    // The source is set to invalid first, so its own ReleaseHandle will not
                    // release the handle this instance now owns.
                    nuint acc_handle = InterlockedHelper.Exchange(ref Bindings.m_hAccessor, DBConst.InvalidAccesorHandle);
                    acc_handle = InterlockedHelper.Exchange(ref m_hAccessor, acc_handle);
                }
            }
            finally
            {
                if (LocationAdded)
                {
                    Bindings.DangerousRelease();
                }
            }
        }




        /// <summary>
        /// A live accessor handle keeps the wrapper counted as valid even when the base reports
        /// invalid. This makes SafeHandle still call ReleaseHandle to free the handle.
        /// </summary>
        public override bool IsInvalid
        {
	        get
            {
                if (m_hAccessor != DBConst.InvalidAccesorHandle)
                {
                    return false;
                }
                return base.IsInvalid;
            }
        }

        protected override bool ReleaseHandle()
        {
            // The exchange resets the field before the release, so the same handle is never passed
            // to ReleaseAccessor twice.
            nuint acc_handle = InterlockedHelper.Exchange(ref m_hAccessor, DBConst.InvalidAccesorHandle);

            if (acc_handle != DBConst.InvalidAccesorHandle)
            {
                try
                {
                    // The HRESULT and the reference count returned by ReleaseAccessor are ignored.
                    // The finally block clears any error info the provider set on the thread, even
                    // if the call throws.
                    m_IAccessor__ReleaseAccessor(
                        handle,
                        acc_handle,
                        out _
                    );
                }
                finally
                {
                    ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider);
                }
            }

            // The delegates and the provider are dropped before the base releases the COM pointer
            // they refer to.
            m_IAccessor__CreateAccessor = null;
            m_IAccessor__ReleaseAccessor = null;
            m_ComApiProvider = null;
            return base.ReleaseHandle();
        }




        /// <summary>
        /// Raises the memory-size overflow error with this class's source id; BuildOffsets calls it
        /// at each checked step.
        /// </summary>
        private static void Helper__ThrowError__MemoryOverflow()
        {
            ThrowSysError.overflow_memory_size(c_src_id);
        }




    }
}
