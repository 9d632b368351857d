/*
 * Reads a string column that the provider returns by reference, as a pointer to a wide string, and
 * later frees that string. CreateBinding asks for status, length and value, with a value slot of
 * one pointer and client-owned memory. ReadFromBuffer turns the status, byte length and pointer in
 * a row buffer into the Core_DBValue__String made by CreateDBValue. Problems are appended to
 * outErrors rather than thrown. ReleaseData must run after the read, because it frees the string
 * with CoTaskMemFree and clears the slot. The one shared Instance keeps no per-row state.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using fendevio.lib.win32;



namespace fendevio.data.oledb.core.bind_services
{
    using fendevio.lib.com;
    using fendevio.lib.oledb;
    using fendevio.lib.ole_auto;
    using fendevio.lib.structure;
    using fendevio.lib.interop;

    using fendevio.data.oledb.core.dbvalues;
    using fendevio.data.oledb.structure;
    
    
    internal sealed class BindService_ColumnGet__WSTR_BYREF : BindService_ColumnGet
    {
        /// <summary>
        /// Single shared instance; the constructor is private, so every binding of this kind refers
        /// to this object.
        /// </summary>
        public static readonly BindService_ColumnGet__WSTR_BYREF Instance = new BindService_ColumnGet__WSTR_BYREF();

        /// <summary>
        /// With BYREF the value slot holds a pointer to the characters, not the characters
        /// themselves.
        /// </summary>
        private const DBTypeCode c_BindTypeID_BYREF_WSTR = DBTypeCode.BYREF | DBTypeCode.WSTR; // c_cbBindTypeID == 2

        /// <summary>
        /// Size of the value slot in bytes: exactly one pointer, since only the address is stored
        /// there.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_Ptr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);



        private BindService_ColumnGet__WSTR_BYREF() :
            base() { }

        public override Core_Binding CreateBinding(Core_ColumnInfo ColumnInfo)
        {
            // Client-owned memory means the consumer frees the string the provider allocates,
            // which is why ReleaseData calls CoTaskMemFree.
            Core_Binding Result = new Core_Binding(this)
            {
                Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
                cbMaxLen = c_SizeOf_Ptr,
               
                MemOwner = DBMEMOWNER.CLIENTOWNED, // IMalloc
                Type = c_BindTypeID_BYREF_WSTR
            };

            return Result;
        }
        public override Core_DBValue CreateDBValue()
        {
            return new Core_DBValue__String();
        }



        public override void ReadFromBuffer(
            BindService_ColumnGet.tagReadFromBufferCtx Ctx,
            Core_ColumnInfo ColumnInfo, Core_Binding Binding, IntPtr pData,
            Core_DBValue DBValue,
            out DBSTATUS outStatus, out OleDbException outErrors)
        {
            // Throws InvalidCastException for any value object other than the string type that
            // CreateDBValue returns.
            Core_DBValue__String _DBValue = (Core_DBValue__String)DBValue;

            // Clears the value first, so the null and error returns below do not leave the
            // previous row's string behind.
            _DBValue.Reset();
            outErrors = null;


            // Read and classify readed DBSTATUS value

            DBSTATUS readedStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
            // The status is handed back unchanged even when an error is appended below.
            outStatus = readedStatus;
           
            if (readedStatus == DBSTATUS.S_ISNULL)
            {
                return; // Db:null
            }
            else if (readedStatus == DBSTATUS.S_OK)
            {
                UIntPtr cbActualLen = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
                // A zero length gives an empty string without reading the pointer at all.
                if (cbActualLen == UIntPtr.Zero)
                {
                    _DBValue.SetString(string.Empty);
                    return;
                }
                
                ulong _cbActualLen = UIntPtrUtils.ToNumeric(cbActualLen);

                // . check for WCHAR(WSTR)
                ulong _cch = _cbActualLen / DBStructProps.SizeOf__WCHAR;
                // The byte length must be a whole number of 2-byte WCHARs: 6 bytes gives 3 chars,
                // but 7 bytes gives 3 * 2 = 6, not 7, and is reported with the ordinal, name and
                // length.
                if (_cch * DBStructProps.SizeOf__WCHAR != _cbActualLen)
                {
                    OleDbException newErrors1 = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.column_vread_err__got_wstr_data_with_wrong_bin_len_3);
                    newErrors1.push(ColumnInfo.m_iOrdinal).push(ColumnInfo.m_Name).push(_cbActualLen);
                    OleDbException.Append(ref outErrors, newErrors1);
                    return;
                }

                // read 'pointer to WSTR'
                IntPtr lpWStr = MarshalHelper.DirectReadIntPtr(MarshalHelper.MakePtr(pData, Binding.obValue));
                // check for null
                if (lpWStr == IntPtr.Zero)
                {
                    OleDbException newErrors = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.column_vread_err__got_null_ptr_to_not_empty_ref_data_2);
                    newErrors.push(Binding.iOrdinal).push(ColumnInfo.m_Name);
                    OleDbException.Append(ref outErrors, newErrors);
                    return;
                }
                
                // _cch > 0;

                // Limit int.MaxValue is not an OLEDB limit, it is our limitation only (due to OLEDB DataReader) 
                if (_cch > 2147483647)
                {
                    OleDbException newErrors = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbDataReader, ErrMessageID.column_vread_err__result_wstr_is_too_large_3);
                    newErrors.push(Binding.iOrdinal).push(ColumnInfo.m_Name).push(_cch);
                    OleDbException.Append(ref outErrors, newErrors);
                    return;
                }

                // Reads exactly _cch UTF-16 units; the length counts no terminator, so none is
                // read.
                string str = MarshalHelper.DirectReadStringUnicode(lpWStr, (int)_cch);
                _DBValue.SetString(str);
            }
            else
            {
                // Every other status goes to the base helper, which appends the matching error to
                // outErrors.
                Helper__ProcessColumnBindingError(ref outErrors, ColumnInfo, Binding, readedStatus);
            }
        }
        public override void ReleaseData(
            BindService.tagReleaseDataCtx Ctx,
            Core_Binding Binding, IntPtr pData)
        {
            // deallocate "pointer to WSTR"
            
            DBSTATUS readedStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
            // Only an S_OK row holds a pointer to free; for null or error statuses the value slot
            // is left untouched.
            if (readedStatus != DBSTATUS.S_OK)
            {
                return;
            }

            IntPtr pLpWStr = MarshalHelper.MakePtr(pData, Binding.obValue);
            IntPtr lpWStr = MarshalHelper.DirectReadIntPtr(pLpWStr);
            if (lpWStr != IntPtr.Zero)
            {
                // The empty try with the work in its finally keeps the clear and the free together
                // as one step. Clearing the slot first means a second ReleaseData on the same
                // buffer reads null and frees nothing.
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    // Reset_pWBuffer
                    MarshalHelper.DirectWriteIntPtr(pLpWStr, IntPtr.Zero);

                    Ctx.ComApiProvider.CoTaskMemFree(lpWStr);
                }
            }
        }
        


        /// <summary>
        /// Asserts in debug builds that column metadata was supplied.
        /// </summary>
        [Conditional("DEBUG")]
        private static void Debug__CheckColumnInfo(Core_ColumnInfo ColumnInfo)
        {
            Debug.Assert(ColumnInfo != null);
        }

        /// <summary>
        /// Asserts that a binding has the shape CreateBinding builds: WSTR by reference, a value
        /// part, a pointer-sized slot, no parameter direction and client-owned memory.
        /// </summary>
        [Conditional("Debug")]
        private void Debug__CheckBinding(Core_Binding Binding)
        {
            Debug.Assert(Binding.Type == c_BindTypeID_BYREF_WSTR);

            Debug.Assert((Binding.Part & DBPART.VALUE) != 0);
            Debug.Assert(Binding.cbMaxLen == c_SizeOf_Ptr);

            Debug.Assert(Binding.ParamIO == 0);
            Debug.Assert(Binding.MemOwner == DBMEMOWNER.CLIENTOWNED);
        }

        /// <summary>
        /// Asserts that the value object is the string kind this service reads into.
        /// </summary>
        [Conditional("DEBUG")]
        private static void Debug__CheckDBValue(Core_DBValue DBValue)
        {
            Debug.Assert(DBValue.GetTypeID() == Core_DBValueID.String);
        }
    }
}
