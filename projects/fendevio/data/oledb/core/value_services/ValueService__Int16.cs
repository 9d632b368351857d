/*
 * Supplies fixed OLE DB parameter metadata for 16-bit signed integers bound as I2. The base class
 * receives that descriptor and the matching input bind service. Each override returns a constant
 * and ignores the value, so 0 and -32768 get the same answers.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Int16
  internal sealed class ValueService__Int16 : ValueService
  {
    #region 構築・破棄

    private ValueService__Int16()
      : base(DataType_OleDbTypeDescrs.sm_I2, BindService_ParamIn__Int16.Instance)
    { }
    /// <summary>
    /// This is the only instance; the private constructor leaves this field as the sole access
    /// point.
    /// </summary>
    public static readonly ValueService__Int16 Instance = new ValueService__Int16();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // The two-byte I2 size is used both as the value size and as the binary length.
      return lib.oledb.DBStructProps.SizeOf__I2;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      //d1: Int16 は 16 bit で表現され、以下を包含している為 5文字。
      //d2: 最小-32768 最大32767
      //d3: TinyIntとは異なり符号が必要。

      return 5;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The widest text is -32768: five digits plus the minus sign gives 6, one more than the
      // precision of 5.
      return 6;//符号を除いた数値は5桁+符号の長さ1文字
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 6;//符号を除いた数値は5桁+符号の長さ1文字
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I2;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 6;//符号を除いた数値は5桁+符号の長さ1文字
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 6;//符号を除いた数値は5桁+符号の長さ1文字
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I2;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Int16
}//end of namespace fendevio.data.oledb.core.value_services
