/*
 * Binds an OLE DB output parameter of type DBTYPE_IDISPATCH and hands the returned interface
 * pointer to the shared COM-object helper. CreateBinding marks the binding client-owned, so the
 * pointer left in the buffer is this code's to release. SetData follows the usual order: status,
 * then length against the pointer size, then the value. ReleaseData later repeats the same status
 * and length checks on the buffer before clearing the slot and calling Marshal.Release.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_IDISPATCH
//  TargetType: COM object
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>
internal sealed class BindService_ParamOut__IDISPATCH: BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_IDISPATCH = DBTypeCode.IDISPATCH;
  public static readonly BindService_ParamOut__IDISPATCH Instance = new BindService_ParamOut__IDISPATCH();
  private BindService_ParamOut__IDISPATCH ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_IDISPATCH;           // ignored by OLE DB
    Binding.Type         = c_BindTypeID_IDISPATCH;
    Binding.MemOwner     = DBMEMOWNER.CLIENTOWNED;       // the returned reference is released in ReleaseData
    return Binding;
  }
  /// <summary>
  /// The length check compares against the pointer size, since the value slot holds an interface
  /// pointer rather than the object itself.
  /// </summary>
  private static readonly nuint c_SizeOf_IDISPATCH = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

  //============================================================================
  //    BindService_ParamOut implementation
  //============================================================================
  public override void SetData
  (
    ref   tagSetDataCtx  Ctx,
          Core_ParameterData ParameterData,
          Core_Binding   Binding,
          nint           pData,
      ref OleDbException Errors
  )
  {
      // read 'm_OutputDataStatus' (always required)
    ParameterData.
    m_OutputDataStatus = DBMarshal.Read__DBSTATUS(pData, Binding.obStatus);

    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // A length other than the pointer size, such as 0, is reported and no pointer is read from
      // the slot.
      if (Length != c_SizeOf_IDISPATCH)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      nint ref_obj = MarshalHelper.ReadIntPtr(pData, Binding.obValue);  // pointer to `IDispatch` reference
      // ProcessComObject_Std receives the raw pointer and writes the resulting object into
      // m_Value.
      BindService_ParamOut_Utils.ProcessComObject_Std(ref_obj, out ParameterData.m_Value);
      return;
    }
    ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
  }
  public override void ReleaseData
  (
              BindService.tagReleaseDataCtx  Ctx,
              Core_Binding Binding,
              nint         pData
  )
  {
      //---- release the `IDispatch` reference held ---------------------------
    if (DBMarshal.Read__DBSTATUS(pData, Binding.obStatus) != DBSTATUS.S_OK)
        return;

    // Status and length are re-read from the buffer, not from ParameterData, so a reference is
    // released only under the same conditions in which SetData would have read it.
    if (DBMarshal.Read__DBLENGTH(pData, Binding.obLength) != c_SizeOf_IDISPATCH)
        return;

    nint pinp__IDISPATCH_reference = MarshalHelper.MakePtr(pData, Binding.obValue);
    nint pinp__IDISPATCH_reference_value = MarshalHelper.DirectReadIntPtr(pinp__IDISPATCH_reference);
    // Clearing the slot before Marshal.Release means a second ReleaseData on the same buffer reads
    // zero and skips the release.
    if (pinp__IDISPATCH_reference_value != IntPtr.Zero)
    {
      // The work sits in the finally block after PrepareConstrainedRegions, so the clear and the
      // release run as a pair.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {}
      finally
      {
          // clear the referenced `IntPtr` pointer variable
        MarshalHelper.DirectWriteIntPtr(pinp__IDISPATCH_reference, IntPtr.Zero);

          // release the interface reference
        System.Runtime.InteropServices.Marshal.Release(pinp__IDISPATCH_reference_value);
      }
    }
  }
}
