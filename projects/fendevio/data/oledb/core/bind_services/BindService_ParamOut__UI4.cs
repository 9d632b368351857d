/*
 * Binds a four-byte unsigned integer output parameter and reads it back from the row buffer after
 * execution. CreateBinding requests status, length and value from the provider, sizes the value
 * slot to one UI4, and points the binding at this shared Instance, which later decodes it. SetData
 * handles the statuses in turn: S_ISNULL yields DBNull, S_OK yields the number after a length
 * check, and other statuses are reported into the caller's error chain.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__UI4 
 : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_UI4 = DBTypeCode.UI4;

    /// <summary>
    /// This one size is used as the binding's maximum length and as the only length SetData
    /// accepts, so the two stay aligned.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_UI4 = DBStructProps.SizeOf__UI4.ToUIntPtr();

    public static readonly BindService_ParamOut__UI4 Instance = new BindService_ParamOut__UI4();
    private BindService_ParamOut__UI4() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // The parameter data is ignored here; each UI4 output parameter gets the same fixed
        // binding.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_UI4,
            Type = DBTypeCode.UI4,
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
        // Reading the status before anything else tells SetData whether the other slots contain
        // valid output.
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = System.DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // A length that differs from the UI4 size signals malformed output. The size error is
            // recorded and no value is read.
            if (dbLength != c_SizeOf_UI4) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The integer is held inline in the buffer rather than behind a pointer, so
            // ReleaseData intentionally does nothing.
            ParameterData.m_Value = MarshalHelper.ReadUInt32(pData, Binding.obValue);
            return;
        }

        BindService_ParamOut.ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
        return;
    }//SetData

    // ---------------- ---------------- ---------------- ---------------- //

    public override void ReleaseData(
      BindService.tagReleaseDataCtx Ctx,

      Core_Binding Binding, IntPtr pData)
    {
        //do nothing...
    }//..

    // ================================================================ //


}//BindService_ParamOut__UI4
}//..
