/*
 * Builds one native memory block holding an OLE DB DBBINDING array, a DBBINDSTATUS array of the
 * same length and, when any binding carries a BindObject, a DBOBJECT array. Create first runs
 * Helper__BuildMemoryMap to count entries and work out aligned offsets and the total size with
 * overflow checks, then passes that size to the base buffer. FinalConstructor then fills each
 * DBBINDING from the managed TDBBinding array and points each pObject at a DBOBJECT slot inside
 * the same block. Callers then read the item count and raw pointers to the bindings and status
 * arrays.
 */
using System;
using System.Runtime.CompilerServices;

namespace fendevio.lib.oledb {
    using interop;
    using structure;
    public sealed class TDBBinding_Buffer2 : TDBBuffer {
        private const fendevio.lib.com.com_err_src_id
            c_src_id =fendevio.lib.com.com_err_src_id.oledb__TDBBinding_Buffer2;
        /// <summary>
        /// Layout computed once before allocation; FinalConstructor and the getters rely on its
        /// offsets matching the size handed to the base buffer.
        /// </summary>
        private readonly tagMemoryMap
            m_MemoryMap;
        /// <summary>
        /// Both point into this object's own block and stay zero when there are no bindings.
        /// </summary>
        private IntPtr
            m_pItems =IntPtr.Zero,
            m_pBindStatus =IntPtr.Zero;
        /// <summary>
        /// Private so the block is only built through Create, which also runs FinalConstructor; the
        /// base allocation is sized from TotalMemSize.
        /// </summary>
        private TDBBinding_Buffer2(ref tagMemoryMap MemoryMap)
            : base(MemoryMap.TotalMemSize)
        {
            m_MemoryMap =MemoryMap;
        }
        /// <summary>
        /// Fills the DBBINDING entries in array order and needs the block already allocated by the
        /// base constructor. The DBBINDSTATUS area is not written here.
        /// </summary>
        private void FinalConstructor(TDBBinding[] Bindings) {
            // A zero total size means Bindings was null or empty, so returning here also keeps the
            // loop from reading Length on a null array.
            if(m_MemoryMap.TotalMemSize ==UIntPtr.Zero) {
                m_pItems =IntPtr.Zero;
                m_pBindStatus =IntPtr.Zero;
                return;
            }
            IntPtr
                ptr =handle;
            IntPtr
                pOf_DBBINDING =IntPtr.Zero;
            IntPtr
                pOf_DBOBJECT =IntPtr.Zero;
            {
                uint
                    num_obj_ptr_pool =0;
                int
                    iBinding,Binding_cnt;
                TDBBinding
                    Binding;
                // Must be the same array the memory map was built from; a longer array would walk
                // past the DBBINDING area.
                for(Binding_cnt =Bindings.Length,iBinding =0;iBinding != Binding_cnt;iBinding++) {
                    Binding =Bindings[iBinding];
                    // The first entry is placed from the map offset and each later one steps by
                    // DBBINDING.SizeOf, so entry k sits at OffsetOf__Items + k * DBBINDING.SizeOf.
                    if(iBinding ==0) {
                        m_pItems =MarshalHelper.MakePtr(ptr,m_MemoryMap.OffsetOf__Items);
                        m_pBindStatus =MarshalHelper.MakePtr(ptr,m_MemoryMap.OffsetOf__BindStatus);
                        pOf_DBBINDING =m_pItems;
                    }
                    else {//-CONTINUE
                        pOf_DBBINDING =MarshalHelper.MakePtr(pOf_DBBINDING,DBStructProps.DBBINDING.SizeOf);
                    }//-CONTINUE
                    DBMarshal.Write__DBORDINAL(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__iOrdinal,Binding.iOrdinal);
                    DBMarshal.Write__DBBYTEOFFSET(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__obValue,Binding.obValue);
                    DBMarshal.Write__DBBYTEOFFSET(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__obLength,Binding.obLength);
                    DBMarshal.Write__DBBYTEOFFSET(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__obStatus,Binding.obStatus);
                    // pTypeInfo, pBindExt and dwFlags are written as zero for every entry; none of
                    // them comes from TDBBinding.
                    MarshalHelper.WriteIntPtr(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__pTypeInfo,IntPtr.Zero);
                    if(Binding.BindObject == null) {
                        MarshalHelper.WriteIntPtr(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__pObject,IntPtr.Zero);
                    }
                    else {
                        // DBOBJECT slots go only to bindings that have a BindObject, in order:
                        // with bindings A, B, C where only A and C have one, A gets slot 0, C gets
                        // slot 1 and B's pObject is zero. The slot count matches cObjects from the
                        // memory map.
                        if(num_obj_ptr_pool ==0) {
                            pOf_DBOBJECT =MarshalHelper.MakePtr(ptr,m_MemoryMap.OffsetOf__Objects);
                        }
                        else {//-CONTINUE
                            pOf_DBOBJECT =MarshalHelper.MakePtr(pOf_DBOBJECT,DBStructProps.DBOBJECT.SizeOf);
                        }//-CONTINUE
                        // pObject holds an absolute address inside this block, so it is only
                        // usable while the block stays allocated.
                        MarshalHelper.WriteIntPtr(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__pObject,pOf_DBOBJECT);
                        MarshalHelper.WriteUInt32(pOf_DBOBJECT,DBStructProps.DBOBJECT.OffsetOf__dwFlags,Binding.BindObject.Flags);
                        MarshalHelper.WriteGuid(pOf_DBOBJECT,DBStructProps.DBOBJECT.OffsetOf__iid,Binding.BindObject.iid);
                        num_obj_ptr_pool++;
                    }
                    MarshalHelper.WriteIntPtr(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__pBindExt,IntPtr.Zero);
                    MarshalHelper.WriteUInt32(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__dwPart,(uint)Binding.Part);
                    MarshalHelper.WriteUInt32(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__dwMemOwner,(uint)Binding.MemOwner);
                    MarshalHelper.WriteUInt32(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__eParamIO,(uint)Binding.ParamIO);
                    DBMarshal.Write__DBLENGTH(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__cbMaxLen,Binding.cbMaxLen);
                    MarshalHelper.WriteUInt32(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__dwFlags,0);
                    MarshalHelper.WriteUInt16(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__wType,(ushort)Binding.Type);
                    MarshalHelper.WriteUInt8(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__bPrecision,Binding.bPrecision);
                    MarshalHelper.WriteUInt8(pOf_DBBINDING,DBStructProps.DBBINDING.OffsetOf__bScale,Binding.bScale);
                }
            }
        }
        /// <summary>
        /// Computes the layout, allocates, then fills. If allocation or filling throws, the
        /// instance is handed to DisposeUtils.Exec before rethrowing; it is still null if the
        /// constructor itself threw.
        /// </summary>
        public static TDBBinding_Buffer2 Create(TDBBinding[] Bindings) {
            tagMemoryMap MemoryMap =Helper__BuildMemoryMap(Bindings);
            TDBBinding_Buffer2 buffer =null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                buffer =new TDBBinding_Buffer2(ref MemoryMap);
                buffer.FinalConstructor(Bindings);
            }
            catch {
                DisposeUtils.Exec(buffer);
                throw;
            }
            return(buffer);
        }
        /// <summary>
        /// Number of DBBINDING entries; zero for null or empty input.
        /// </summary>
        public uint GetItemCount() {
            return(m_MemoryMap.cItems);
        }
        /// <summary>
        /// Raw address of the first DBBINDING, or zero when there are none. No reference is taken
        /// here, so this object has to be kept alive while the pointer is used.
        /// </summary>
        public IntPtr Dangerous__GetPtrToItems() {
            return(m_pItems);
        }
        /// <summary>
        /// Address of the DBBINDSTATUS array, cItems entries long, under the same lifetime rule as
        /// the items pointer.
        /// </summary>
        public IntPtr Dangerous__GetPtrToBindStatus() {
            return(m_pBindStatus);
        }
        /// <summary>
        /// Offsets are byte offsets from the start of the block; OffsetOf__Objects is only set when
        /// cObjects is nonzero.
        /// </summary>
        private struct tagMemoryMap {
            public uint
                cItems,
                cObjects;
            public nuint
                OffsetOf__Items,
                OffsetOf__BindStatus,
                OffsetOf__Objects,
                TotalMemSize;
        }
        /// <summary>
        /// Returns an all-zero map for null or empty input. Otherwise items start at offset 0,
        /// followed by the status array and then the object array, each starting at an offset
        /// rounded up by AlignMemSize to DBStructProps.MemoryAlign. Example: if DBBINDING were 40
        /// bytes, DBBINDSTATUS 4 bytes and the alignment 8, three bindings take 0..120, status runs
        /// 120..132, and one object would then start at 136.
        /// </summary>
        private static tagMemoryMap Helper__BuildMemoryMap(TDBBinding[] Bindings) {
            if(Bindings == null) {
                return(default(tagMemoryMap));
            }
            if(Bindings.Length == 0) {
                return(default(tagMemoryMap));
            }
            tagMemoryMap MemoryMap =default(tagMemoryMap);
            MemoryMap.cItems =ToUnsigned.Exec(Bindings.Length);
            for(int iBinding =0,Binding_cnt =Bindings.Length;iBinding != Binding_cnt;iBinding++) {
                if(Bindings[iBinding].BindObject != null) {
                    MemoryMap.cObjects++;
                }
            }
            ulong
                lMaxValue_ulong,lAddr_ulong;
            // Sizes are tracked in ulong but capped at the largest native-size value, so the limit
            // follows the process bitness.
            lMaxValue_ulong =UIntPtrUtils.MaxValue;
            lAddr_ulong =UIntPtrUtils.Zero;
            MemoryMap.OffsetOf__Items =UIntPtrUtils.ToUIntPtr(lAddr_ulong);
            // Checks remaining space divided by entry size against the count before adding.
            // Dividing first means the product below can never pass the cap.
            if((lMaxValue_ulong -lAddr_ulong) /DBStructProps.DBBINDING.SizeOf <MemoryMap.cItems) {
                Helper__ThrowError_MemSizeOverflow();
            }
            lAddr_ulong +=UIntPtrUtils.nMult(MemoryMap.cItems,DBStructProps.DBBINDING.SizeOf);
            // AlignMemSize returns false when rounding up would pass the cap.
            if(!AlignMemSize.Exec(ref lAddr_ulong,DBStructProps.MemoryAlign)) {
                Helper__ThrowError_MemSizeOverflow();
            }
            MemoryMap.OffsetOf__BindStatus =UIntPtrUtils.ToUIntPtr(lAddr_ulong);
            if((lMaxValue_ulong -lAddr_ulong) /DBStructProps.SizeOf__DBBINDSTATUS <MemoryMap.cItems) {
                Helper__ThrowError_MemSizeOverflow();
            }
            lAddr_ulong +=UIntPtrUtils.nMult(MemoryMap.cItems,DBStructProps.SizeOf__DBBINDSTATUS);
            // With no objects, no padding follows the status array, and TotalMemSize ends exactly
            // at its last entry.
            if(MemoryMap.cObjects >0) {
                if(!AlignMemSize.Exec(ref lAddr_ulong,DBStructProps.MemoryAlign)) {
                    Helper__ThrowError_MemSizeOverflow();
                }
                MemoryMap.OffsetOf__Objects =UIntPtrUtils.ToUIntPtr(lAddr_ulong);
                if((lMaxValue_ulong -lAddr_ulong) /DBStructProps.DBOBJECT.SizeOf <MemoryMap.cObjects) {
                    Helper__ThrowError_MemSizeOverflow();
                }
                lAddr_ulong +=UIntPtrUtils.nMult(MemoryMap.cObjects,DBStructProps.DBOBJECT.SizeOf);
            }
            MemoryMap.TotalMemSize =UIntPtrUtils.ToUIntPtr(lAddr_ulong);
            return(MemoryMap);
        }
        /// <summary>
        /// Hands this class's source id to the shared overflow-of-memory-size error helper.
        /// </summary>
        private static void Helper__ThrowError_MemSizeOverflow() {
            fendevio.lib.com.throw_sys_error.overflow_of_memory_size(fendevio.lib.com.com_err_src_id.oledb__TDBBinding_Buffer2);
        }
    }
}
