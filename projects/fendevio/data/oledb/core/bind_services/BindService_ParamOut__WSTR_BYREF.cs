/*
 * Binds a string output parameter by reference: the provider writes a pointer to a UTF-16 buffer
 * into the value slot and the buffer's byte length into the length slot. After execution, SetData
 * validates the status, length and pointer, then copies the text into a managed string, appending
 * each problem to the caller's error chain as an OleDbException. ReleaseData later frees that
 * buffer with CoTaskMemFree, because the binding is client-owned and the memory is the caller's to
 * release.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__WSTR_BYREF 
 : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_BYREF_WSTR = DBTypeCode.BYREF_WSTR;

    /// <summary>
    /// The value slot holds only a pointer, so its maximum length is the size of a pointer, not the
    /// size of any string.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_Ptr = DBStructProps.SizeOf__Ptr.ToUIntPtr();

    public static readonly BindService_ParamOut__WSTR_BYREF Instance = new BindService_ParamOut__WSTR_BYREF();
    private BindService_ParamOut__WSTR_BYREF() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_Ptr,
            MemOwner = DBMEMOWNER.CLIENTOWNED,
            Type = DBTypeCode.BYREF_WSTR,
        };
    }//..

    // ---------------- ---------------- ---------------- ---------------- //


    public override void SetData(
      ref BindService_ParamOut.tagSetDataCtx Ctx,
      Core_ParameterData ParameterData,
      Core_Binding Binding,
      
      IntPtr pData,

      ref OleDbException Errors
      
    )
    {
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // A zero byte length yields an empty string without reading the pointer.
            if (dbLength == UIntPtr.Zero) { ParameterData.m_Value = String.Empty; return; }//..

            var len = dbLength.ToNumeric();
            // The length is in bytes and must be a whole number of wide characters. With two-byte
            // characters, 10 bytes gives 5 characters, while 7 bytes fails here and the value is
            // set to null.
            if ((len % DBStructProps.SizeOf__WCHAR) != 0)
            {
                ParameterData.m_Value = null;

                var error = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbParameter, ErrMessageID.param_err__wrong_len_of_output_wstr_data_3);
                error.push(Binding.iOrdinal).push(ParameterData.ParameterName).push(len);
                OleDbException.Append(ref Errors, error);
                return;
            }//..


            // The value slot holds the address of the character data, so one extra pointer read is
            // needed to reach the text.
            var ptr_wchar = pData.MakePtr(Binding.obValue).DirectReadIntPtr();
            // A non-zero length paired with a null pointer is inconsistent output. It is reported
            // instead of being read.
            if (ptr_wchar == IntPtr.Zero)
            {
                ParameterData.m_Value = null;

                var error = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbParameter, ErrMessageID.param_err__got_null_ptr_to_not_empty_ref_out_data_2);
                error.push(Binding.iOrdinal).push(ParameterData.ParameterName);
                OleDbException.Append(ref Errors, error);

                return;
            }//..

            var wchar_count = len / DBStructProps.SizeOf__WCHAR;
            // The character count must fit in an int because the string is read with an int
            // length. With two-byte characters, any byte length above twice Int32.MaxValue is
            // rejected here.
            if (wchar_count > Int32.MaxValue)
            {
                ParameterData.m_Value = null;

                var error = new OleDbException(HResultCode.E_FAIL, ErrSourceID.OleDbParameter, ErrMessageID.param_err__result_wstr_is_too_long_3);
                error.push(Binding.iOrdinal).push(ParameterData.ParameterName).push(wchar_count);
                OleDbException.Append(ref Errors, error);

                return;
            }//..
            // Exactly wchar_count characters are copied, so the string's length comes from the
            // reported byte length rather than from any terminator in the buffer.
            ParameterData.m_Value = ptr_wchar.DirectReadStringUnicode((int)wchar_count);
            return;
        }//..

        BindService_ParamOut.ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
        return;
    }//SetData

    // ---------------- ---------------- ---------------- ---------------- //

    public override void ReleaseData(
      BindService.tagReleaseDataCtx Ctx,
      Core_Binding Binding, IntPtr pData
      )
    {
        // Only an S_OK slot is taken to hold a provider-allocated pointer. The length is not
        // checked, so a buffer behind a zero-length result is still freed.
        if (DBMarshal.Read__DBSTATUS(pData, Binding.obStatus) != DBSTATUS.S_OK) { return; }//..

        var ptr = pData.MakePtr(Binding.obValue);
        var valueWorkPtr = ptr.DirectReadIntPtr();
        // The slot is zeroed before the buffer is freed, both inside the finally of a constrained
        // region, so a second ReleaseData call finds a null pointer and does not free the same
        // memory twice.
        if (valueWorkPtr != IntPtr.Zero) { { System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { }
        finally { ptr.DirectWriteIntPtr(IntPtr.Zero); Ctx.ComApiProvider.CoTaskMemFree(valueWorkPtr); } } }//..
    }//..

    // ================================================================ //


}//BindService_ParamOut__WSTR_BYREF
}//..
