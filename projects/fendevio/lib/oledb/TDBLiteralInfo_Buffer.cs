/*
 * Owns the literal information returned by IDBInfo.GetLiteralInfo: the DBLITERALINFO array in the
 * SafeHandle's handle, the character buffer in m_pChars, and the count in m_cLiterals. Create
 * requests every literal. GetValues copies each entry into a managed TDBLiteralInfo while holding
 * a reference on the handle. ReleaseHandle frees both blocks with the provider's CoTaskMemFree,
 * and the count decides validity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fendevio.lib.oledb {
    using com;
    using interop;
    using structure;
    using threading;
    public sealed class TDBLiteralInfo_Buffer :SafeHandle {
        private readonly IComApiProvider
            m_ComApiProvider;
        private uint
            m_cLiterals;//0
        private IntPtr
            m_pChars;
        private TDBLiteralInfo_Buffer(IComApiProvider comApiProvider)
            : base(IntPtr.Zero,ownsHandle:true)
        {
            m_ComApiProvider =comApiProvider;
        }
        public static TDBLiteralInfo_Buffer Create(t_com_call_ctx call_ctx,IDBInfo pDBInfo) {
            TDBLiteralInfo_Buffer res =null;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                res =new TDBLiteralInfo_Buffer(call_ctx.ComApiProvider);
                RuntimeHelpers.PrepareConstrainedRegions();
                try{}finally {
                    // A zero count and a null array ask OLE DB for information on all literals;
                    // the results go straight into the fields inside the finally.
                    pDBInfo.GetLiteralInfo(
                        call_ctx,
                        0,
                        IntPtr.Zero,
                        out res.m_cLiterals,
                        out res.handle,
                        out res.m_pChars
                    );
                }
            }
            catch {
                DisposeUtils.Exec(res);
                throw;
            }
            return(res);
        }
        /// <summary>
        /// Follows the column-info reader: the reference is held throughout, zero literals give an
        /// empty array, and a null array or too large a count raises E_FAIL. Each entry's failure
        /// is tagged with its index.
        /// </summary>
        public TDBLiteralInfo[] GetValues() {
            TDBLiteralInfo[] list =null;
            bool ref_saved =false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try {
                DangerousAddRef(ref ref_saved);
                if(m_cLiterals == 0) {
                    list =new TDBLiteralInfo[0];
                    return(list);
                }
                if(handle == IntPtr.Zero) {
                    t_com_error ComError =new t_com_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBLiteralInfo_Buffer,com_err_msg_id.oledb__dbliteral_info_buf__null_ptr_to_literal_buffer_1);
                    ComError.push(m_cLiterals);
                    ComError.raise();
                }
                // m_cLiterals is a uint, and any value above Int32.MaxValue would turn negative in
                // the int cast below.
                if(m_cLiterals >int.MaxValue) {
                    t_com_error ComError =new t_com_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBLiteralInfo_Buffer,com_err_msg_id.oledb__dbliteral_info_buf__number_of_literals_is_too_large_1);
                    ComError.push(m_cLiterals);
                    ComError.raise();
                }
                int
                    i_item,i_item_last;
                IntPtr
                    pItem;
                i_item_last =(int)m_cLiterals;
                list =new TDBLiteralInfo[i_item_last];
                pItem =handle;
                for(i_item =NumericLimits.GetZeroValue(i_item_last);i_item != i_item_last;i_item++) {
                    // Entry k is read at handle + k * DBLITERALINFO.SizeOf.
                    if(i_item != 0) {
                        pItem =MarshalHelper.MakePtr(pItem,DBStructProps.DBLITERALINFO.SizeOf);
                    }
                    TDBLiteralInfo
                        item =new TDBLiteralInfo();
                    try {
                        item.LiteralValue =MarshalHelper.ReadStringUnicodeByPtr(pItem,DBStructProps.DBLITERALINFO.OffsetOf__pwszLiteralValue);
                        item.InvalidChars =MarshalHelper.ReadStringUnicodeByPtr(pItem,DBStructProps.DBLITERALINFO.OffsetOf__pwszInvalidChars);
                        item.InvalidStartingChars =MarshalHelper.ReadStringUnicodeByPtr(pItem,DBStructProps.DBLITERALINFO.OffsetOf__pwszInvalidStartingChars);
                        item.lt =DBMarshal.Read__DBLITERAL(pItem,DBStructProps.DBLITERALINFO.OffsetOf__lt);
                        // fSupported is a 32-bit BOOL, so any nonzero value counts as true.
                        item.fSupported =(MarshalHelper.ReadUInt32(pItem,DBStructProps.DBLITERALINFO.OffsetOf__fSupported) != 0);
                        item.cchMaxLen =MarshalHelper.ReadUInt32(pItem,DBStructProps.DBLITERALINFO.OffsetOf__cchMaxLen);
                    }
                    catch(Exception e) {
                        t_com_error ComError =new t_com_error(e);
                        ComError.add_error(HResultCode.E_FAIL,com_err_src_id.oledb__TDBLiteralInfo_Buffer,com_err_msg_id.oledb__dbliteral_info_buf__failed_to_unpack_literal_info_1);
                        ComError.push(i_item).raise();
                    }
                    list[i_item] =item;
                }//-LOOP
            }
            finally {
                if(ref_saved) {
                    DangerousRelease();
                }
            }
            return(list);
        }
        public override bool IsInvalid {
            get {
                return(m_cLiterals == 0);
            }
        }
        protected override bool ReleaseHandle() {
          //Release Resources
            {
                // Exchanging the count with zero first means only the first call frees, and a zero
                // count frees nothing.
                if(InterlockedHelper.Exchange(ref m_cLiterals,0) != 0) {
                    IntPtr pLiterals =InterlockedHelper.Exchange(ref handle,IntPtr.Zero);
                    if(pLiterals != IntPtr.Zero) {
                        m_ComApiProvider.CoTaskMemFree(pLiterals);
                    }
                    IntPtr pChars =InterlockedHelper.Exchange(ref m_pChars,IntPtr.Zero);
                    if(pChars != IntPtr.Zero) {
                        m_ComApiProvider.CoTaskMemFree(pChars);
                    }
                }//-IF
            }//-CustomAction
            return(true);
        }
    }
}
