/*
 * Binds a one-byte unsigned integer output parameter and decodes it from the row buffer after
 * execution. CreateBinding returns a binding that requests status, length and value, limits the
 * value slot to one byte, and refers back to this shared Instance for decoding. SetData follows
 * the status: S_ISNULL gives DBNull, S_OK gives the byte once the length matches, and anything
 * else is reported through the shared error routine into the error chain passed by reference.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__UI1 
  : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //

    private const DBTypeCode c_BindTypeID_UI1 = DBTypeCode.UI1;
    

    /// <summary>
    /// This size serves both as the binding's maximum value length and as the exact length SetData
    /// expects, so they match by construction.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_UI1 = DBStructProps.SizeOf__UI1.ToUIntPtr();

    public static readonly BindService_ParamOut__UI1 Instance = new BindService_ParamOut__UI1();
    private BindService_ParamOut__UI1() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // Every UI1 output parameter receives an identical binding; the parameter data argument is
        // not read.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_UI1,
            Type = DBTypeCode.UI1,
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
        // The status is read first because it decides whether the length and value slots can be
        // trusted.
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = System.DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // A length other than one byte means the provider did not return a single UI1. The
            // mismatch is reported and the value slot is skipped.
            if (dbLength != c_SizeOf_UI1) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The byte sits inline in the buffer with no pointer to release, which is why
            // ReleaseData does nothing.
            ParameterData.m_Value = MarshalHelper.ReadUInt8(pData, Binding.obValue);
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


}//BindService_ParamOut__UI1
}//..
