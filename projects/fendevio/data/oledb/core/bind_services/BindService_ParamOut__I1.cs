/*
 * Binds an OLE DB output parameter of type DBTYPE_I1 and stores the returned value for an SByte
 * target. CreateBinding on the single Instance requests value, length and status. SetData reads
 * the status, then checks that the length equals the I1 size, and only then reads obValue. A NULL
 * status gives DBNull.Value, and any other status or length is handed to the base class error
 * helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_I1
//  TargetType: SByte
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>
internal sealed class BindService_ParamOut__I1: BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_I1 = DBTypeCode.I1;
  public static readonly BindService_ParamOut__I1 Instance = new BindService_ParamOut__I1();
  private BindService_ParamOut__I1 ()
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
    Binding.cbMaxLen     = c_SizeOf_I1;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_I1;
    return Binding;
  }
  /// <summary>
  /// Initialized after Instance in textual order; the constructor never reads it, so the order has
  /// no effect.
  /// </summary>
  private static readonly nuint c_SizeOf_I1 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I1);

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

    // NULL is handled before any length check, so the length slot is ignored for a NULL output.
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // For example, S_OK with a reported length of 0 goes to ProcessWrongParamOutputSize, and
      // this method does not assign m_Value.
      if (Length != c_SizeOf_I1)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // ReadInt8 reads the DBTYPE_I1 value at obValue for the SByte target.
      ParameterData.m_Value = MarshalHelper.ReadInt8(pData, Binding.obValue);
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
