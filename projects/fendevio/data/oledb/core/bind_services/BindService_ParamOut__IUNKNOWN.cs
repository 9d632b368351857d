/*
 * Binds an OLE DB output parameter of type DBTYPE_IUNKNOWN and chooses how the returned interface
 * pointer is surfaced by the object type the caller requested. The creator picks one of three
 * service singletons: COM object when no type is set, TextReader, or Stream. It reports a
 * not-supported error for any other type. Each chosen service derives from the abstract base,
 * which supplies the pointer size constant and a ReleaseData that clears and releases the
 * reference left in the client-owned buffer. The COM-object service's SetData reads status, length
 * and pointer in that order and passes the pointer to the shared COM-object helper.
 */
using System;
using System.Runtime.CompilerServices;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_IUNKNOWN
//  TargetType: COM object or System.IO.TextReader or System.IO.Stream
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
///   <para>
///   The binding service is chosen by the requested output object type: no type gives a COM object, otherwise a 'System.IO.TextReader' or a 'System.IO.Stream' is supported. Any other type is rejected as not supported.
///   </para>
/// </summary>
internal sealed class BindCreator_ParamOut__IUNKNOWN: BindCreator_ParamOut
{

  private const ErrSourceID c_ErrSrcID = ErrSourceID.BindCreator_ParamOut__IUNKNOWN;

  private const DBTypeCode c_BindTypeID_IUNKNOWN = DBTypeCode.IUNKNOWN;
  public static readonly BindCreator_ParamOut__IUNKNOWN Instance = new BindCreator_ParamOut__IUNKNOWN();
  /// <summary>
  /// The value slot holds an interface pointer, so the expected length is the pointer size.
  /// </summary>
  private static readonly nuint c_SizeOf_IUNKNOWN        = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);
  private BindCreator_ParamOut__IUNKNOWN ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    // Each matching branch below assigns a service singleton; the unmatched branch reports the
    // not-supported error instead.
    BindService_ParamOut__IUNKNOWN bind_behavior = null;
    // A null requested type means the caller wants the COM object itself.
    if (ParameterData.m_OutputBinding__Object_Type == null)
    {
      bind_behavior = BindService_ParamOut__IUNKNOWN_as_ComObject.Instance;
    }
    else if (ParameterData.m_OutputBinding__Object_Type.Equals(Structure_TypeCache.TypeOf__SystemIO_TextReader))
    {
      bind_behavior = BindService_ParamOut__IUNKNOWN_as_TextReader.Instance;

    }
    else if (ParameterData.m_OutputBinding__Object_Type.Equals(Structure_TypeCache.TypeOf__SystemIO_Stream))
    {
      bind_behavior = BindService_ParamOut__IUNKNOWN_as_Stream.Instance;
    }
    else
    {
      // The error record carries COR_E_NOTSUPPORTED and, as its pushed argument, the full name of
      // the rejected type; a request for System.String, for example, is reported by that name.
      Core_ExceptionRecord Err = new (HResultCode.COR_E_NOTSUPPORTED, ErrSourceID.BindCreator_ParamOut__IUNKNOWN, ErrMessageID.param_err__unk_type_for_out_object_1);
      Err.push(ParameterData.m_OutputBinding__Object_Type.FullName);
      ThrowSysError.not_supported(Err);
    }

    // The chosen service, not this creator, is passed to Core_Binding, the same way the other
    // output bindings pass themselves.
    var Binding = new Core_Binding(bind_behavior);
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_IUNKNOWN;                 // ignored by OLE DB
    Binding.Type         = c_BindTypeID_IUNKNOWN;
    Binding.MemOwner     = DBMEMOWNER.CLIENTOWNED;           // the returned reference is released in ReleaseData
    // The binding object is attached only when the declared OleDbType is IUnknown and a non-null
    // IID or nonzero flags are set; IID_NULL with flags 0, for example, leaves BindObject unset.
    if (ParameterData.m_OutputBinding__OleDbType == OleDbType.IUnknown)
    {
      if ((ParameterData.m_OutputBinding__Object_IID != StdComIID.IID_NULL) || (ParameterData.m_OutputBinding__Object_Flags != 0))   // 'binding.dbobject' memory required?
        Binding.BindObject = new TDBBindingObject(ParameterData.m_OutputBinding__Object_Flags, ParameterData.m_OutputBinding__Object_IID);
    }

    return Binding;
  }

}
/// <summary>
/// Abstract base of the three IUnknown output services; it supplies the pointer size and the
/// release of the reference held in the buffer.
/// </summary>
internal abstract class BindService_ParamOut__IUNKNOWN: BindService_ParamOut
{
  protected const DBTypeCode c_BindTypeID_IUNKNOWN = DBTypeCode.IUNKNOWN;
  protected static readonly nuint c_SizeOf_IUNKNOWN        = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

  public override void ReleaseData
  (
              BindService.tagReleaseDataCtx  Ctx,
              Core_Binding Binding,
              nint         pData
  )
  {
      //---- release the `IUnknown` reference held ----------------------------
    if (DBMarshal.Read__DBSTATUS(pData, Binding.obStatus) != DBSTATUS.S_OK)
        return;

    // The release is gated by the same status and length conditions as SetData, read straight from
    // the buffer.
    if (DBMarshal.Read__DBLENGTH(pData, Binding.obLength) != c_SizeOf_IUNKNOWN)
        return;

    nint pinp__IUNKNOWN_reference = MarshalHelper.MakePtr(pData, Binding.obValue);
    nint pinp__IUNKNOWN_reference_value = MarshalHelper.DirectReadIntPtr(pinp__IUNKNOWN_reference);
    // A null pointer needs no release; otherwise the slot is zeroed first, so a repeated
    // ReleaseData finds nothing to release.
    if (pinp__IUNKNOWN_reference_value != IntPtr.Zero)
    {
      // The clear and Marshal.Release sit together in the finally block after
      // PrepareConstrainedRegions, so they run as a pair.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {}
      finally
      {
          // clear the referenced `IntPtr` pointer variable
        MarshalHelper.DirectWriteIntPtr(pinp__IUNKNOWN_reference, IntPtr.Zero);

          // release the interface reference
        System.Runtime.InteropServices.Marshal.Release(pinp__IUNKNOWN_reference_value);
      }
    }
  }
  /// <summary>
  /// Because of the Conditional attribute, calls to this method are kept only in builds that define
  /// DEBUG.
  /// </summary>
  [System.Diagnostics.Conditional("DEBUG")]
  protected void Debug__CheckBinding (Core_Binding Binding)
  {
  }
}
/// <summary>
/// Service chosen when no object type is requested; it returns the interface as a COM object
/// through the shared helper and inherits ReleaseData from the base.
/// </summary>
internal sealed class BindService_ParamOut__IUNKNOWN_as_ComObject: BindService_ParamOut__IUNKNOWN
{

  public static readonly BindService_ParamOut__IUNKNOWN_as_ComObject Instance = new BindService_ParamOut__IUNKNOWN_as_ComObject();
  private BindService_ParamOut__IUNKNOWN_as_ComObject ()
  {
  }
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
      Debug__CheckBinding(Binding);

      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // A length other than the pointer size, such as 0, goes to ProcessWrongParamOutputSize and
      // no pointer is read.
      if (Length != c_SizeOf_IUNKNOWN)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      nint ref_obj = MarshalHelper.ReadIntPtr(pData, Binding.obValue);  // pointer to `IUnknown` reference
      // The raw pointer is handed to ProcessComObject_Std, which writes the result into m_Value.
      BindService_ParamOut_Utils.ProcessComObject_Std(ref_obj, out ParameterData.m_Value);
      return;
    }
    // Every status other than S_ISNULL and S_OK ends here.
    ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
  }
}
