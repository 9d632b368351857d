/*
 * Allocates a single native block that holds a binding row's data area followed by its
 * reference-data area, and exposes a pointer and a size for each area. Create first computes the
 * layout with Helper__BuildMemoryMap and passes the total size to the TDBBuffer base. It then
 * derives the two area pointers from the base handle. The two sizes are those computed by
 * Core_Bindings2.BuildOffsets, and ZeroMemory clears the whole block, padding included.
 */
using System;
using System.Runtime.CompilerServices;

using fendevio.lib.structure;
using fendevio.lib.win32;

using fendevio.lib.oledb;
using fendevio.lib.com;
using fendevio.lib.interop;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_BindingDataBuffer : TDBBuffer
    {
        private const ErrSourceID c_src_id = ErrSourceID.Core_BindingDataBuffer;




        /// <summary>
        /// OffsetOf_Data and OffsetOf_RefData are measured from the start of the block;
        /// TotalMemSize is what the base allocates.
        /// </summary>
        private struct tagMemoryMap
        {
            public nuint SizeOf_Data;
            public nuint SizeOf_RefData;
            public nuint OffsetOf_Data;
            public nuint OffsetOf_RefData;
            public nuint TotalMemSize;
        }




        private readonly tagMemoryMap m_MemoryMap;
        /// <summary>
        /// Each pointer stays IntPtr.Zero when its area size is zero, so an empty area never gets a
        /// pointer.
        /// </summary>
        private nint m_pBuffer_ForData = IntPtr.Zero;
        private nint m_pBuffer_ForRefData = IntPtr.Zero;




        private Core_BindingDataBuffer(ref tagMemoryMap MemoryMap) : base(MemoryMap.TotalMemSize)
        {
            m_MemoryMap = MemoryMap;
        }




        public static Core_BindingDataBuffer Create(nuint SizeBufferForData, nuint SizeBufferForRefData)
        {
            tagMemoryMap MemoryMap = Helper__BuildMemoryMap(SizeBufferForData, SizeBufferForRefData);

            Core_BindingDataBuffer temp = null;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
                temp = new Core_BindingDataBuffer(ref MemoryMap);

                // The area pointers are the base handle plus the offsets from the memory map.
                if (SizeBufferForData != UIntPtr.Zero)
                {
                    temp.m_pBuffer_ForData = MarshalHelper.MakePtr(temp.DangerousGetHandle(), MemoryMap.OffsetOf_Data);
                }
                if (SizeBufferForRefData != UIntPtr.Zero)
                {
                    temp.m_pBuffer_ForRefData = MarshalHelper.MakePtr(temp.DangerousGetHandle(), MemoryMap.OffsetOf_RefData);
                }
            }
            catch
            {
                // Frees the new block if deriving the pointers throws, then rethrows the
                // exception.
                DisposeUtils.Exec(temp);
                throw;
            }

            return temp;
        }




        public nint Dangerous__GetPtrToData()
        {
            return m_pBuffer_ForData;
        }

        public nint Dangerous__GetPtrToRefData()
        {
            return m_pBuffer_ForRefData;
        }

        public nuint Dangerous__GetSizeOfData()
        {
            return m_MemoryMap.SizeOf_Data;
        }

        public nuint Dangerous__GetSizeOfRefData()
        {
            return m_MemoryMap.SizeOf_RefData;
        }

        /// <summary>
        /// The AddRef keeps the block from being freed while it is cleared. The whole TotalMemSize
        /// is zeroed, including the padding between the two areas.
        /// </summary>
        public void ZeroMemory()
        {
            bool LocationAdded = false;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
                DangerousAddRef(ref LocationAdded);
                MemoryUtils.ZeroMemory(DangerousGetHandle(), m_MemoryMap.TotalMemSize);
            }
            finally
            {
                if (LocationAdded)
                {
                    DangerousRelease();
                }
            }
        }




        /// <summary>
        /// The data area always starts at offset 0. The reference-data area, when present, starts
        /// at the next DBStructProps.MemoryAlign boundary after the data. Example, with an
        /// alignment of 8: a data size of 21 and a reference size of 10 give OffsetOf_RefData 24
        /// and a total of 34.
        /// </summary>
        private static tagMemoryMap Helper__BuildMemoryMap(nuint SizeBufferForData, nuint SizeBufferForRefData)
        {
            tagMemoryMap temp = new tagMemoryMap();
            temp.SizeOf_Data = SizeBufferForData;
            temp.SizeOf_RefData = SizeBufferForRefData;

            ulong MaxValue = UIntPtrUtils.MaxValue;
            ulong ui8Current = UIntPtrUtils.Zero;

            temp.OffsetOf_Data = UIntPtrUtils.ToUIntPtr(ui8Current);
            {
                ulong SizeOfData = UIntPtrUtils.ToNumeric(SizeBufferForData);
                // Adding the data size needs no overflow check, because the cursor is still zero
                // and the size already fits in nuint.
                ui8Current += SizeOfData;
            }

            // With no reference data, OffsetOf_RefData stays 0 and the total equals the data size
            // with no alignment padding.
            if (SizeBufferForRefData != UIntPtr.Zero)
            {
                if (!AlignMemSize.Exec(ref ui8Current, DBStructProps.MemoryAlign))
                {
                    Helper__ThrowError__MemoryOverflow();
                }

                temp.OffsetOf_RefData = UIntPtrUtils.ToUIntPtr(ui8Current);
                {
                    ulong SizeOfRefData = UIntPtrUtils.ToNumeric(SizeBufferForRefData);

                    if ((MaxValue - ui8Current) < SizeOfRefData)
                    {
                        Helper__ThrowError__MemoryOverflow();
                    }

                    ui8Current += SizeOfRefData;
                }
            }

            temp.TotalMemSize = UIntPtrUtils.ToUIntPtr(ui8Current);
            return temp;
        }

        private static void Helper__ThrowError__MemoryOverflow()
        {
            ThrowSysError.overflow_memory_size(c_src_id);
        }
    }
}
