/*
 * Turns an output parameter that the provider returns as an IUnknown interface pointer into a
 * stream object for the caller. Every such parameter uses the single shared Instance. SetData
 * first reads the status slot of the bound row buffer, and reads the length and pointer slots only
 * when the status is S_OK, using the offsets held in the Core_Binding. A shared helper builds the
 * stream, writes the parameter value and appends any failure to the error chain passed by
 * reference.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__IUNKNOWN_as_Stream : BindService_ParamOut__IUNKNOWN
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //

    private const ErrSourceID c_err_src = ErrSourceID.BindService_ParamOut__IUNKNOWN_as_Stream;



    /// <summary>
    /// Single shared instance. The private constructor means no other copies are created, so
    /// bindings can refer back to this one object.
    /// </summary>
    public static readonly BindService_ParamOut__IUNKNOWN_as_Stream Instance = new BindService_ParamOut__IUNKNOWN_as_Stream();
    private BindService_ParamOut__IUNKNOWN_as_Stream() : base() { }//..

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
        // The status decides which of the other slots hold meaningful data, so it is read and
        // stored before anything else.
        ParameterData.m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);
        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
        {
            ParameterData.m_Value = DBNull.Value;
            return;
        }

        if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
        {
            var dbLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);

            // The length slot must report exactly the size of one interface pointer. Any other
            // size is reported as an error and the pointer is never read.
            if (dbLength != c_SizeOf_IUNKNOWN) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            var ptr_IUnknown = MarshalHelper.ReadIntPtr(pData, Binding.obValue);


            // The raw pointer goes to the helper together with the ordinal and name, which it can
            // use for error reporting. The helper assigns the parameter value through the out
            // argument.
            BindService_ParamOut_Utils.ProcessComObject_Create_OleDbStream_For_SS(
              ref Ctx
              ,
              ErrSourceID.BindService_ParamOut__IUNKNOWN_as_Stream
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

        // Any status other than S_ISNULL or S_OK goes to the shared error routine, and the length
        // and value slots are left unread.
        BindService_ParamOut.ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
        return;
    }//SetData
    // ================================================================ //


}//BindService_ParamOut__IUNKNOWN_as_Stream
}//..
