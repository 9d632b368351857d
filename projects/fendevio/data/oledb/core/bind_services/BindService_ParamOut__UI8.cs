/*
 * Binds an eight-byte unsigned integer output parameter and extracts it from the row buffer after
 * the command runs. CreateBinding produces a binding with status, length and value parts, a value
 * slot of one UI8, and a reference back to this shared Instance. SetData reads the status at the
 * binding's offset: S_ISNULL gives DBNull, S_OK gives the value once the length is confirmed, and
 * every other status is routed to the shared error routine.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__UI8 
  : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_UI8 = DBTypeCode.UI8;

    /// <summary>
    /// Used both as the binding's cbMaxLen and as the expected length in SetData, so a change here
    /// affects both places together.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_UI8 = DBStructProps.SizeOf__UI8.ToUIntPtr();

    public static readonly BindService_ParamOut__UI8 Instance = new BindService_ParamOut__UI8();
    private BindService_ParamOut__UI8() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // The binding is the same for every UI8 output parameter, since nothing is taken from the
        // parameter data.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_UI8,
            Type = DBTypeCode.UI8,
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
        // The status is stored before the value is examined because only an S_OK status makes the
        // length and value slots meaningful.
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = System.DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // If the reported length does not equal the UI8 size, the output is not a single UI8.
            // The mismatch is reported and reading stops.
            if (dbLength != c_SizeOf_UI8) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The UI8 is read directly from inline buffer storage; nothing is allocated, so there
            // is nothing for ReleaseData to free.
            ParameterData.m_Value = MarshalHelper.ReadUInt64(pData, Binding.obValue);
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


}//BindService_ParamOut__UI8
}//..
