/*
 * Supplies fixed OLE DB parameter metadata for single unsigned bytes. The base class receives the
 * UI1 type descriptor and the matching input bind service. Each override returns a constant and
 * never reads value.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Byte
  internal sealed class ValueService__Byte : ValueService
  {
    #region 構築・破棄

    private ValueService__Byte()
      : base(DataType_OleDbTypeDescrs.sm_UI1, BindService_ParamIn__Byte.Instance)
    { }
    /// <summary>
    /// This is the only instance; callers share it because the constructor is private.
    /// </summary>
    public static readonly ValueService__Byte Instance = new ValueService__Byte();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // The one-byte UI1 size is used for both the value size and the binary length.
      return lib.oledb.DBStructProps.SizeOf__UI1;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // The largest byte, 255, has three digits, and an unsigned byte needs no sign, so precision
      // and every text length are 3.
      return 3;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 3/*<<数>>*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 3/*<<数>>*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI1;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 3/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 3/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI1;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Byte
}//end of namespace fendevio.data.oledb.core.value_services
