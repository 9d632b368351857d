/*
 * Owns the native memory that IColumnsInfo.GetColumnsInfo returns: the DBCOLUMNINFO array in the
 * SafeHandle's handle, the strings buffer in m_pNames, and the column count. Create obtains all
 * three, and GetValues copies each entry into a managed TDBColumnInfo while holding a reference on
 * the handle. ReleaseHandle releases every entry's type-info COM pointer before freeing both
 * blocks through the provider's CoTaskMemFree. The column count, not the pointer, decides
 * validity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fendevio.lib.oledb {
    using com;
    using interop;
    using structure;
    using threading;
    public sealed class TDBColumnInfo_Buffer :SafeHandle {
        /// <summary>
        /// Supplies CoTaskMemFree for ReleaseHandle; taken from the call context at creation.
        /// </summary>
        private readonly IComApiProvider
            m_ComApiProvider;
        private nuint
            m_cColumns;//UIntPtr.Zero
        private IntPtr
            m_pNames;
        private TDBColumnInfo_Buffer(IComApiProvider comApiProvider)
            : base(IntPtr.Zero,ownsHandle:true)
        {
            m_ComApiProvider =comApiProvider;
        }
        /// <summary>
        /// The out parameters are written directly into the fields inside a finally block, which a
        /// thread abort does not interrupt, so the pointers are recorded as soon as GetColumnsInfo
        /// returns. If anything throws, the new instance is disposed and the exception rethrown.
        /// </summary>
        public static TDBColumnInfo_Buffer Create(t_com_call_ctx call_ctx,IColumnsInfo pColumnsInfo) {
            TDBColumnInfo_Buffer res =null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                res =new TDBColumnInfo_Buffer(call_ctx.ComApiProvider);
                RuntimeHelpers.PrepareConstrainedRegions();
                try{}finally {
                    pColumnsInfo.GetColumnsInfo(call_ctx,out res.m_cColumns,out res.handle,out res.m_pNames);
                }
            }
            catch {
                if(res != null) {
                    res.Dispose();
                }
                throw;
            }
            return(res);
        }
        /// <summary>
        /// Builds a new array on each call, one entry per column in native order, with names copied
        /// into managed strings. DangerousAddRef keeps a concurrent Dispose from freeing the block
        /// during the read. The finally releases only if the add succeeded, and it also runs on the
        /// early empty return.
        /// </summary>
        public TDBColumnInfo[] GetValues() {
            TDBColumnInfo[] list =null;
            bool ref_saved =false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                DangerousAddRef(ref ref_saved);
                if(m_cColumns == UIntPtr.Zero) {
                    list =new TDBColumnInfo[0];
                    return(list);
                }
                // A nonzero count with no array is raised as E_FAIL carrying the count.
                if(handle == IntPtr.Zero) {
                    t_com_error ComError =new t_com_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBColumnInfo_Buffer,com_err_msg_id.oledb__cib__null_ptr_to_column_buffer_1);
                    ComError.push(m_cColumns);
                    ComError.raise();
                }
                // Managed arrays are indexed by int, so a count above Int32.MaxValue is rejected
                // before allocating.
                if(!UIntPtrUtils.CanConvertToInt32(m_cColumns)) {
                    t_com_error ComError =new t_com_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBColumnInfo_Buffer,com_err_msg_id.oledb__cib__number_of_columns_is_too_large_1);
                    ComError.push(m_cColumns);
                    ComError.raise();
                }
                ulong
                    i_item,i_item_end;
                IntPtr
                    pItem;
                i_item_end =UIntPtrUtils.ToNumeric(m_cColumns);
                list =new TDBColumnInfo[(int)i_item_end];
                pItem =handle;
                for(i_item =NumericLimits.GetZeroValue(i_item_end);i_item != i_item_end;i_item++) {
                    // Entry k is read at handle + k * DBCOLUMNINFO.SizeOf.
                    if(i_item != 0) {
                        pItem =MarshalHelper.MakePtr(pItem,DBStructProps.DBCOLUMNINFO.SizeOf);
                    }
                    TDBColumnInfo
                        item =new TDBColumnInfo();
                    // A failure reading entry k is raised as a new E_FAIL error built from the
                    // original exception and tagged with k.
                    try {
                        item.Name =MarshalHelper.ReadStringUnicodeByPtr(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__pwszName);
                        item.iOrdinal =DBMarshal.Read__DBORDINAL(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__iOrdinal);
                        item.Flags =(DBCOLUMNFLAGS)MarshalHelper.ReadUInt32(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__dwFlags);
                        item.Size =DBMarshal.Read__DBLENGTH(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__ulColumnSize);
                        item.DataTypeID =(DBTypeCode)MarshalHelper.ReadUInt16(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__wType);
                        item.bPrecision =MarshalHelper.ReadUInt8(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__bPrecision);
                        item.bScale =MarshalHelper.ReadUInt8(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__bScale);
                        tagDBID.ReadFromNativeMemory(MarshalHelper.MakePtr(pItem,DBStructProps.DBCOLUMNINFO.OffsetOf__columnid),out item.columnid);
                    }
                    catch(Exception e) {
                        t_com_error ComError =new t_com_error(e);
                        ComError.add_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBColumnInfo_Buffer,com_err_msg_id.oledb__cib__failed_to_unpack_column_info_1);
                        ComError.push(i_item).raise();
                    }
                    list[(int)i_item] =item;
                }//-LOOP
            }
            finally {
                if(ref_saved) {
                    DangerousRelease();
                }
            }
            return(list);
        }
        /// <summary>
        /// SafeHandle skips ReleaseHandle while this returns true, so a zero count means nothing is
        /// freed.
        /// </summary>
        public override bool IsInvalid {
            get {
                return(m_cColumns == UIntPtr.Zero);
            }
        }
        protected override bool ReleaseHandle() {
          //Release Resources
            {
                // Swapping the count to zero first means a second run sees zero and does nothing.
                nuint nColumns =InterlockedHelper.Exchange(ref m_cColumns,UIntPtr.Zero);
                if(nColumns != UIntPtr.Zero) {
                    IntPtr pOf_DBCOLUMNINFO =InterlockedHelper.Exchange(ref handle,IntPtr.Zero);
                    if(pOf_DBCOLUMNINFO != IntPtr.Zero) {
                        ulong
                            i_item,i_item_last;
                        i_item_last =UIntPtrUtils.ToNumeric(nColumns);
                        i_item =i_item_last;
                        IntPtr
                            pItem =IntPtr.Zero,
                            pTInfo;
                        // Runs once per column; the counter counts down while pItem walks forward.
                        // pItem starts at the first entry's pTypeInfo field and steps by
                        // DBCOLUMNINFO.SizeOf, so it lands on the same field of each following
                        // entry.
                        for(;i_item != 0;i_item--) {
                            if(i_item == i_item_last) {
                                pItem =MarshalHelper.MakePtr(pOf_DBCOLUMNINFO,DBStructProps.DBCOLUMNINFO.OffsetOf__pTypeInfo);
                            }
                            else {//-CONTINUE
                               pItem =MarshalHelper.MakePtr(pItem,DBStructProps.DBCOLUMNINFO.SizeOf);
                            }//-CONTINUE
                             pTInfo =MarshalHelper.DirectReadIntPtr(pItem);
                             if(pTInfo != IntPtr.Zero) {
                                 // The field is cleared before Release so the same pointer cannot
                                 // be released twice.
                                 MarshalHelper.DirectWriteIntPtr(pItem,IntPtr.Zero);
                                 Marshal.Release(pTInfo);
                             }
                        }
                        // The array is freed only after every type-info pointer in it has been
                        // released, since those pointers are read from this memory.
                        m_ComApiProvider.CoTaskMemFree(pOf_DBCOLUMNINFO);
                    }//-IF
                    // The strings buffer is freed only inside the nonzero-count branch.
                    IntPtr
                        pNames =InterlockedHelper.Exchange(ref m_pNames,IntPtr.Zero);
                    if(pNames != IntPtr.Zero) {
                        m_ComApiProvider.CoTaskMemFree(pNames);
                    }
                }//-IF
            }//-CustomAction
            return(true);
        }
    }
}
