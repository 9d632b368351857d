/*
 * Binds an OLE DB output parameter of type DBTYPE_I4 and stores the returned value as an Int32.
 * CreateBinding on the single Instance requests value, length and status. SetData reads the status
 * and, for S_OK, compares the length with the I4 size before reading obValue. NULL becomes
 * DBNull.Value, and other statuses or lengths are handed to the base class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_I4
//  TargetType: Int32
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>
internal sealed class BindService_ParamOut__I4: BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_I4 = DBTypeCode.I4;
  public static readonly BindService_ParamOut__I4 Instance = new BindService_ParamOut__I4();
  private BindService_ParamOut__I4 ()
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
    Binding.cbMaxLen     = c_SizeOf_I4;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_I4;
    return Binding;
  }
  /// <summary>
  /// Initialized after Instance by textual order; only CreateBinding and SetData use it, both after
  /// class initialization.
  /// </summary>
  private static readonly nuint c_SizeOf_I4 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I4);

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

    // A NULL output is stored as DBNull.Value without reading the length or value slots.
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // For example, S_OK with a length of 0 is reported through ProcessWrongParamOutputSize, and
      // this method leaves m_Value unassigned.
      if (Length != c_SizeOf_I4)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // ReadInt32 reads the value at obValue for the Int32 target.
      ParameterData.m_Value = MarshalHelper.ReadInt32(pData, Binding.obValue);
      return;
    }
    // Every status that is neither S_ISNULL nor S_OK ends here.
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
