/*
 * Turns an output parameter that the provider returns as an IUnknown interface pointer into a text
 * reader for the caller. SetData runs on the one shared Instance and works on the row buffer at
 * the offsets stored in the Core_Binding. It reads the status slot, maps S_ISNULL to DBNull, and
 * for S_OK checks the length and reads the pointer. The helper that wraps the pointer sets the
 * parameter value itself and adds any error it meets to the chain passed by reference.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__IUNKNOWN_as_TextReader : BindService_ParamOut__IUNKNOWN
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //

    private const ErrSourceID c_err_src = ErrSourceID.BindService_ParamOut__IUNKNOWN_as_TextReader;



    public static readonly BindService_ParamOut__IUNKNOWN_as_TextReader Instance = new BindService_ParamOut__IUNKNOWN_as_TextReader();
    private BindService_ParamOut__IUNKNOWN_as_TextReader() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public override void SetData(
      ref BindService_ParamOut.tagSetDataCtx Ctx,
      Core_ParameterData ParameterData,
      Core_Binding Binding,

      IntPtr pData,

      ref OleDbException Errors

    )
    {
        // Status comes first because the length and value slots are only meaningful when the
        // provider reports S_OK.
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // A length other than the size of one interface pointer means the slot cannot hold a
            // valid pointer. An error is recorded and reading stops.
            if (dbLength != c_SizeOf_IUNKNOWN) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            var ptr_IUnknown = MarshalHelper.ReadIntPtr(pData, Binding.obValue);

            // The wrapping is delegated to a shared helper, which takes the error source, ordinal
            // and name along with the pointer and writes the resulting reader into the parameter
            // value.
            BindService_ParamOut_Utils.ProcessComObject_Create_OleDbTextReader_For_IBP_SS_WC(
              ref Ctx
              ,
              ErrSourceID.BindService_ParamOut__IUNKNOWN_as_TextReader
              ,
              Binding.iOrdinal
              ,
              ParameterData.ParameterName
              ,
              ptr_IUnknown
              ,
              out ParameterData.m_Value
              ,
              ref Errors
            );
            return;
        }

        // Every other status is passed to the shared error routine, and the value slot is not
        // touched.
        BindService_ParamOut.ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
        return;
    }//SetData
    // ================================================================ //


}//BindService_ParamOut__IUNKNOWN_as_TextReader
}//..
