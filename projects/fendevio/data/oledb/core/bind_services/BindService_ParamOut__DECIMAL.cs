/*
 * Binds an OLE DB output parameter of type DBTYPE_DECIMAL and stores the returned value as a
 * Decimal. CreateBinding on the single Instance requests value, length and status. SetData checks
 * the status, then requires the reported length to equal the DECIMAL size before reading obValue.
 * NULL maps to DBNull.Value, and any other status or a wrong length goes to the base class error
 * helpers.
 */
using System;
using fendevio.lib.com;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services;

//  BindType:   DBTYPE_DECIMAL
//  TargetType: Decimal
/// <summary>
///   <para>
///   The binding is used for the parameter output data.
///   </para>
/// </summary>

internal sealed class BindService_ParamOut__DECIMAL : BindService_ParamOut, BindCreator_ParamOut
{
  private const DBTypeCode c_BindTypeID_DECIMAL = DBTypeCode.DECIMAL;
  public static readonly BindService_ParamOut__DECIMAL Instance = new BindService_ParamOut__DECIMAL();
  private BindService_ParamOut__DECIMAL ()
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
    Binding.cbMaxLen     = c_SizeOf_DECIMAL;       // ignored by OLE DB
    Binding.Type         = c_BindTypeID_DECIMAL;
    return Binding;
  }
  /// <summary>
  /// Initialized after Instance in textual order; the empty constructor does not touch it, and
  /// CreateBinding and SetData run only later.
  /// </summary>
  private static readonly nuint c_SizeOf_DECIMAL = UIntPtrUtils.ToUIntPtr((int)DBStructProps.DECIMAL.SizeOf);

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

    // A NULL output is recorded as DBNull.Value and no further slots are read.
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_ISNULL)
    {
      ParameterData.m_Value = DBNull.Value;
      return;
    }
    if (ParameterData.m_OutputDataStatus == DBSTATUS.S_OK)
    {
      nuint Length = DBMarshal.Read__DBLENGTH(pData, Binding.obLength);
      // Only the exact DECIMAL size is accepted; a length of 0, for example, is passed to
      // ProcessWrongParamOutputSize and the value slot is left unread.
      if (Length != c_SizeOf_DECIMAL)
      {
        ProcessWrongParamOutputSize(ref Errors, ParameterData, Binding, Length);
        return;
      }
      // The decimal is read straight from obValue into m_Value, with no intermediate struct
      // conversion as in the date and time bindings.
      ParameterData.m_Value = DBMarshal.AlignMemory__ReadDecimal(pData, Binding.obValue);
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
