/*
 * Binds an OLE DB output parameter of type DBTYPE_DBTIMESTAMPOFFSET and turns the returned buffer
 * into a DateTimeOffset. The single Instance creates a binding with value, length and status
 * parts. SetData consumes those parts in the order status, length, value. The struct is read only
 * when the status is S_OK and the length matches its size exactly; a NULL status stores
 * DBNull.Value, and any other case is reported through the base class helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_DBTIMESTAMPOFFSET
//  TargetType: DateTimeOffset
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>

internal sealed class BindService_ParamOut__DBTIMESTAMPOFFSET : BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_DBTIMESTAMPOFFSET = DBTypeCode.DBTIMESTAMPOFFSET;
  public static readonly BindService_ParamOut__DBTIMESTAMPOFFSET Instance = new BindService_ParamOut__DBTIMESTAMPOFFSET();
  private BindService_ParamOut__DBTIMESTAMPOFFSET ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    // SetData reads STATUS and LENGTH before VALUE, so removing either part from this mask would
    // leave those slots unwritten by the provider.
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_DBTIMESTAMPOFFSET;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_DBTIMESTAMPOFFSET;
    return Binding;
  }
  private static readonly nuint c_SizeOf_DBTIMESTAMPOFFSET = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIMESTAMPOFFSET.SizeOf);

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

    // S_ISNULL is tested before S_OK; a NULL parameter is stored as DBNull.Value without reading
    // the length or the value.
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // For example, a status of S_OK with a length of 0 skips the read and reports through
      // ProcessWrongParamOutputSize, and this method does not assign m_Value.
      if (Length != c_SizeOf_DBTIMESTAMPOFFSET)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      tagDBTIMESTAMPOFFSET Value = DBMarshal.AlignMemory__ReadDBTimeStampOffset(pData, Binding.obValue);
      // ToDateTimeOffset converts the raw struct, so m_Value ends up holding a DateTimeOffset.
      ParameterData.m_Value = Value.ToDateTimeOffset();
      return;
    }
    ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
  }
  /// <summary>
  /// No release step is needed here, because the value is read out of the buffer in SetData and the
  /// binding holds no interface reference.
  /// </summary>
  public override void ReleaseData
  (
              BindService.tagReleaseDataCtx  Ctx,
              Core_Binding   Binding,
              nint           pData
  )
  {
      // nothing to do
  }
}
