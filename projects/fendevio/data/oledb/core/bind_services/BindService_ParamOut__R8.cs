/*
 * Binds a double-precision float output parameter and reads its value back from the row buffer
 * once the command has run. CreateBinding asks the provider for status, length and value, sizes
 * the value slot to one double, and ties the binding to this shared Instance. SetData uses the
 * offsets in that binding: it maps S_ISNULL to DBNull, and on S_OK reads the double only after
 * confirming the reported length. Other statuses go to the shared error routine.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__R8 
  : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_R8 = DBTypeCode.R8;

    /// <summary>
    /// The same size feeds cbMaxLen in CreateBinding and the length comparison in SetData, so the
    /// binding and the check cannot drift apart.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_R8 = DBStructProps.SizeOf__R8.ToUIntPtr();

    public static readonly BindService_ParamOut__R8 Instance = new BindService_ParamOut__R8();
    private BindService_ParamOut__R8() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // The binding does not depend on the parameter data. Each R8 output parameter is bound
        // identically.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_R8,
            Type = DBTypeCode.R8,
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
            // A null output is stored as DBNull rather than as 0.0, so it stays distinguishable
            // from a real zero.
            ParameterData.m_Value = DBNull.Value;
            return;
        }


        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // Any length other than one double's size is treated as malformed output. The size
            // error is appended and the value slot is not read.
            if (dbLength != c_SizeOf_R8) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The double lives directly in the buffer, with no separate allocation, so ReleaseData
            // is left empty.
            ParameterData.m_Value = MarshalHelper.ReadDouble(pData, Binding.obValue);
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


}//BindService_ParamOut__R8
}//..
