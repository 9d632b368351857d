/*
 * Binds an OLE DB output parameter of type DBTYPE_DBTIME2 and converts the returned buffer into a
 * TimeSpan. The single Instance builds the binding in CreateBinding. After the command runs,
 * SetData reads the status at obStatus, then the length at obLength. It reads the value at obValue
 * only when the status is S_OK and the length equals the DBTIME2 struct size. A NULL status gives
 * DBNull.Value, and every other status or length is handed to the base class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_DBTIME2
//  TargetType: TimeSpan
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>

internal sealed class BindService_ParamOut__DBTIME2 : BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_DBTIME2 = DBTypeCode.DBTIME2;
  public static readonly BindService_ParamOut__DBTIME2 Instance = new BindService_ParamOut__DBTIME2();
  private BindService_ParamOut__DBTIME2 ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    // SetData reads obStatus and obLength on every call that gets past NULL, so LENGTH and STATUS
    // must stay in this mask alongside VALUE.
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_DBTIME2;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_DBTIME2;
    return Binding;
  }
  /// <summary>
  /// Static initializers run in textual order, so this is set after Instance is built; only
  /// CreateBinding and SetData read it, never the constructor.
  /// </summary>
  private static readonly nuint c_SizeOf_DBTIME2 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIME2.SizeOf);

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
      // The length must equal the struct size exactly; a reported length of 0, for example, goes
      // to ProcessWrongParamOutputSize and m_Value is not assigned here.
      if (Length != c_SizeOf_DBTIME2)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      tagDBTIME2 Value = DBMarshal.AlignMemory__ReadDBTime2(pData, Binding.obValue);
      ParameterData.m_Value = Value.ToTimeSpan();
      return;
    }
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
