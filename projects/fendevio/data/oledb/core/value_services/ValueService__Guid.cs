/*
 * Supplies fixed OLE DB parameter metadata for GUID values. The base class receives the GUID
 * descriptor and the matching input bind service. Each override returns a constant and never reads
 * value, so all GUIDs get identical answers.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Guid
  internal sealed class ValueService__Guid : ValueService
  {
    #region 構築・破棄

    private ValueService__Guid()
      : base(DataType_OleDbTypeDescrs.sm_GUID, BindService_ParamIn__Guid.Instance)
    { }
    /// <summary>
    /// This is the single shared instance; the private constructor allows no other.
    /// </summary>
    public static readonly ValueService__Guid Instance = new ValueService__Guid();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the GUID structure size, used as both the value size and the binary length.
      return lib.oledb.DBStructProps.GUID.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Precision and scale are 0 because no digit count applies to a GUID.
      return 0;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The text length is a fixed 38, repeated in the ANSI and both bind-info text methods, which
      // must stay in step.
      return 38;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 38;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.GUID.SizeOf;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 38;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 38;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.GUID.SizeOf;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Guid
}//end of namespace fendevio.data.oledb.core.value_services
