/*
 * Binds a single-precision float output parameter and copies its value out of the row buffer after
 * execution. CreateBinding builds a binding whose status, length and value parts are all filled by
 * the provider, with a value slot exactly as large as a float. It points the binding back at this
 * shared Instance, so the same object later decodes the slot. SetData reads the status and, for
 * S_OK, checks the reported length before reading the float at the value offset.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__R4 
 : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_R4 = DBTypeCode.R4;

    /// <summary>
    /// Both the maximum value length in the binding and the length check in SetData use this size,
    /// so the two always agree.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_R4 = DBStructProps.SizeOf__R4.ToUIntPtr();

    public static readonly BindService_ParamOut__R4 Instance = new BindService_ParamOut__R4();
    private BindService_ParamOut__R4() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // The parameter data is not consulted, so every R4 output gets the same binding.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_R4,
            Type = DBTypeCode.R4,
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
        // A null output becomes DBNull, so callers see a database null rather than a zero.
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = System.DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // A reported length different from the float size means the slot does not hold exactly
            // one float. The shared size error is recorded instead of reading the slot.
            if (dbLength != c_SizeOf_R4) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The float is stored inline in the buffer and nothing is allocated for it, which is
            // why ReleaseData has nothing to free.
            ParameterData.m_Value = MarshalHelper.ReadSingle(pData, Binding.obValue);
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


}//BindService_ParamOut__R4
}//..
