/*
 * Binds an OLE DB output parameter of type DBTYPE_I8 and stores the returned value as an Int64.
 * The single Instance builds the binding with value, length and status parts. SetData takes the
 * status first and reads obValue only for S_OK with a length equal to the I8 size. NULL maps to
 * DBNull.Value, and any other outcome goes to the base class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_I8
//  TargetType: Int64
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>
internal sealed class BindService_ParamOut__I8: BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_I8 = DBTypeCode.I8;
  public static readonly BindService_ParamOut__I8 Instance = new BindService_ParamOut__I8();
  private BindService_ParamOut__I8 ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    // STATUS and LENGTH are read by SetData ahead of VALUE, so none of the three parts can be
    // dropped from this mask.
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_I8;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_I8;
    return Binding;
  }
  /// <summary>
  /// Set after Instance in textual order; the constructor does not read it.
  /// </summary>
  private static readonly nuint c_SizeOf_I8 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I8);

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
      // Lengths other than the I8 size, larger or smaller, are rejected before the value slot is
      // read.
      if (Length != c_SizeOf_I8)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // ReadInt64 reads the value at obValue for the Int64 target.
      ParameterData.m_Value = MarshalHelper.ReadInt64(pData, Binding.obValue);
      return;
    }
    // Reached for any status other than S_ISNULL and S_OK.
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
