/*
 * Binds an OLE DB output parameter of type DBTYPE_I2 and stores the returned value as an Int16.
 * The single Instance builds a binding with value, length and status. SetData reads the status
 * first. It reads the value at obValue only when the status is S_OK and the length equals the I2
 * size; NULL maps to DBNull.Value, and every other case goes to the base class error helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_I2
//  TargetType: Int16
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>
internal sealed class BindService_ParamOut__I2: BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_I2 = DBTypeCode.I2;
  public static readonly BindService_ParamOut__I2 Instance = new BindService_ParamOut__I2();
  private BindService_ParamOut__I2 ()
  {
  }
  //============================================================================
  //    BindCreator_ParamOut implementation
  //============================================================================
  public Core_Binding CreateBinding (Core_ParameterData ParameterData)
  {
    var Binding = new Core_Binding(this);
    // SetData reads the status and length slots before the value, so all three parts must remain
    // in this mask.
    Binding.Part         = DBPART.VALUE | DBPART.LENGTH | DBPART.STATUS;
    Binding.ParamIO      = DBPARAMIO.OUTPUT;
    Binding.cbMaxLen     = c_SizeOf_I2;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_I2;
    return Binding;
  }
  /// <summary>
  /// Set after Instance in textual order; nothing during Instance construction reads it.
  /// </summary>
  private static readonly nuint c_SizeOf_I2 = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__I2);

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
      // The length must match the I2 size exactly; any other value is reported and the value slot
      // is not read.
      if (Length != c_SizeOf_I2)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // ReadInt16 reads the value at obValue, and the result is stored for the Int16 target.
      ParameterData.m_Value = MarshalHelper.ReadInt16(pData, Binding.obValue);
      return;
    }
    // Any status besides S_ISNULL and S_OK is reported through this helper.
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
