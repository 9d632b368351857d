/*
 * Binds an OLE DB output parameter of type DBTYPE_GUID and stores the returned value as a Guid.
 * The single Instance builds a binding with value, length and status parts. After execution,
 * SetData reads the status first. For S_OK it requires the length to equal the GUID size before
 * reading the value, while NULL becomes DBNull.Value and every other case is passed to the base
 * class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_GUID
//  TargetType: Guid
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>

internal sealed class BindService_ParamOut__GUID : BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_GUID = DBTypeCode.GUID;
  public static readonly BindService_ParamOut__GUID Instance = new BindService_ParamOut__GUID();
  private BindService_ParamOut__GUID ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    // SetData relies on the status and length slots being filled, so those parts must stay
    // requested together with VALUE.
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_GUID;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_GUID;
    return Binding;
  }
  /// <summary>
  /// Set after Instance by textual order; only the later calls to CreateBinding and SetData read
  /// it.
  /// </summary>
  private static readonly nuint c_SizeOf_GUID = UIntPtrUtils.ToUIntPtr((int)DBStructProps.GUID.SizeOf);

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
      // A mismatched length, larger or smaller than the GUID size, is reported and no Guid is read
      // from the buffer.
      if (Length != c_SizeOf_GUID)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // MarshalHelper.ReadGuid reads the value at obValue, and the result is stored in m_Value.
      ParameterData.m_Value = MarshalHelper.ReadGuid(pData, Binding.obValue);
      return;
    }
    // Any status other than S_ISNULL and S_OK falls through to this call.
    ProcessParamOutputDataError(ref Errors, ParameterData, Binding);
  }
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
