/*
 * Binds an OLE Automation VARIANT output parameter, converts it into a managed object after
 * execution, and later clears the VARIANT left in the row buffer. The binding is client-owned, so
 * the provider writes the whole VARIANT into the buffer's value slot, and whatever that VARIANT
 * references must be released on this side. SetData converts only when the status is S_OK and the
 * length equals the VARIANT size. ReleaseData repeats the same two checks before clearing, so it
 * only clears slots that SetData would also have read.
 */
using System;
using fendevio.lib.oledb;
using fendevio.lib.interop;
using fendevio.lib.structure;
using fendevio.lib.ole_auto;

namespace fendevio.data.oledb.core.bind_services
{
internal sealed class BindService_ParamOut__VARIANT 
 : BindService_ParamOut, BindCreator_ParamOut
{
    /*============================================================================
    Instance Fields
    ============================================================================*/
    // ================================================================ //





    private const DBTypeCode c_BindTypeID_VARIANT = DBTypeCode.VARIANT;

    /// <summary>
    /// The value slot holds a complete VARIANT structure, so both the binding's maximum length and
    /// the length checks use the structure's size.
    /// </summary>
    private static readonly UIntPtr c_SizeOf_VARIANT = DBStructProps.VARIANT.SizeOf.ToUIntPtr();

    public static readonly BindService_ParamOut__VARIANT Instance = new BindService_ParamOut__VARIANT();
    private BindService_ParamOut__VARIANT() : base() { }//..

    // ================================================================ //

    /*****************************************************************************/
    // Outgoing Parameter

    /*****************************************************************************/
    // ================================================================ //

    public Core_Binding CreateBinding(Core_ParameterData ParameterData)
    {
        // CLIENTOWNED places the VARIANT in the caller's buffer rather than in provider-owned
        // memory, which is why ReleaseData has to clear it.
        return new Core_Binding(this)
        {
            Part = DBPART.STATUS | DBPART.LENGTH | DBPART.VALUE,
            ParamIO = DBPARAMIO.OUTPUT,
            cbMaxLen = c_SizeOf_VARIANT,
            MemOwner = DBMEMOWNER.CLIENTOWNED,
            Type = DBTypeCode.VARIANT,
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

            if (dbLength != c_SizeOf_VARIANT) { BindService_ParamOut.ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, dbLength); return; }//..

            // The empty try with the work in finally makes the read a constrained region on .NET
            // Framework, so a thread abort cannot interrupt it between reading the VARIANT and
            // assigning the value.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { }
            finally { ParameterData.m_Value = MarshalHelper.ReadVariant(pData, Binding.obValue); }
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
        // A VARIANT is cleared only when the status was S_OK. For null or error statuses the slot
        // is not treated as holding a VARIANT.
        if (DBMarshal.Read__DBSTATUS(pData, Binding.obStatus) != DBSTATUS.S_OK) { return; }//..

        var binLength = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
        // The same size check as in SetData. A slot whose length does not match is left alone
        // rather than cleared as if it were a VARIANT.
        if (binLength != c_SizeOf_VARIANT) { return; }//..

        {
            var pvalue = pData.MakePtr(Binding.obValue);

            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { }
            finally
            {
                // VariantClear releases any string, array or interface reference held by the
                // VARIANT and resets it to empty, so it must run after SetData has read the value.
                // It runs inside a finally so it completes even during a thread abort.
                VariantUtils.VariantClear__NoThrow(Ctx.ComApiProvider, pvalue);
            }//..
        }//..
    }//..

    // ================================================================ //


}//BindService_ParamOut__VARIANT
}//..
