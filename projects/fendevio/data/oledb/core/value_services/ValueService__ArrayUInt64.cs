/*
 * Supplies fixed OLE DB parameter metadata for arrays of 64-bit unsigned integers. The base class
 * receives the array type descriptor and its input bind service. Each override returns a constant
 * without reading value, so array length and contents change nothing.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayUInt64
  internal sealed class ValueService__ArrayUInt64 : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayUInt64()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_UI8, BindService_ParamIn__ArrayUInt64.Instance)
    { }
    /// <summary>
    /// This is the single shared instance; the private constructor permits no other.
    /// </summary>
    public static readonly ValueService__ArrayUInt64 Instance = new ValueService__ArrayUInt64();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of one element, not of the whole array.
      return lib.oledb.DBStructProps.SizeOf__UI8;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // The maximum, 18446744073709551615, has twenty digits and no sign, so precision and each
      // text length are 20.
      return 20;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 20/*20文字*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 20/*20文字*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI8;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 20/*20文字*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 20/*20文字*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI8;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayUInt64
}//end of namespace fendevio.data.oledb.core.value_services
