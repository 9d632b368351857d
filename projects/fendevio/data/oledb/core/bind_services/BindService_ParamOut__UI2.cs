/*
 * Binds a two-byte unsigned integer output parameter and reads it out of the row buffer after the
 * command executes. CreateBinding creates a binding with status, length and value parts, a value
 * slot sized to one UI2, and a reference to this shared Instance. SetData later uses that
 * binding's offsets: S_ISNULL becomes DBNull, S_OK leads to a length check and then the read, and
 * other statuses are passed to the shared error routine.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__UI2 
 : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_UI2 = DBTypeCode.UI2;

    /// <summary>
    /// A single size value drives both cbMaxLen in the binding and the length test in SetData,
    /// keeping them consistent.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_UI2 = DBStructProps.SizeOf__UI2.ToUIntPtr();

    public static readonly BindService_ParamOut__UI2 Instance = new BindService_ParamOut__UI2();
    private BindService_ParamOut__UI2() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // No property of the parameter data changes the binding, so all UI2 outputs share the same
        // shape.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_UI2,
            Type = DBTypeCode.UI2,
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
            // Null output is stored as DBNull so it is not confused with a zero value.
            ParameterData.m_Value = System.DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // When the reported length is not the UI2 size, the slot cannot be read as one value.
            // A size error is appended and SetData returns.
            if (dbLength != c_SizeOf_UI2) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The value is copied straight from the buffer. There is no separately allocated
            // memory, so ReleaseData has no work.
            ParameterData.m_Value = MarshalHelper.ReadUInt16(pData, Binding.obValue);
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


}//BindService_ParamOut__UI2
}//..
