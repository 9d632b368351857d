/*
 * Binds an OLE DB output parameter of type DBTYPE_DBTIMESTAMP and turns the returned buffer into a
 * DateTime. CreateBinding on the single Instance requests value, length and status. SetData then
 * checks the status first and the length second. It reads the DBTIMESTAMP struct at obValue only
 * for S_OK with a length equal to the struct size; NULL becomes DBNull.Value, and other outcomes
 * go to the base class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_DBTIMESTAMP
//  TargetType: DateTime
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>

internal sealed class BindService_ParamOut__DBTIMESTAMP : BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_DBTIMESTAMP = DBTypeCode.DBTIMESTAMP;
  public static readonly BindService_ParamOut__DBTIMESTAMP Instance = new BindService_ParamOut__DBTIMESTAMP();
  private BindService_ParamOut__DBTIMESTAMP ()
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
    Binding.cbMaxLen     = c_SizeOf_DBTIMESTAMP;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_DBTIMESTAMP;
    return Binding;
  }
  /// <summary>
  /// Declared after Instance, so it is initialized later in textual order; nothing run by the
  /// constructor may rely on it.
  /// </summary>
  private static readonly nuint c_SizeOf_DBTIMESTAMP = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DBTIMESTAMP.SizeOf);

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

    // On NULL the length and value slots are not read at all.
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // Any length other than the exact struct size, smaller or larger, is rejected before the
      // value slot is read.
      if (Length != c_SizeOf_DBTIMESTAMP)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      tagDBTIMESTAMP Value = DBMarshal.AlignMemory__ReadDBTimeStamp(pData, Binding.obValue);
      ParameterData.m_Value = Value.ToDateTime();
      return;
    }
    // Reached for every status that is neither S_ISNULL nor S_OK.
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
