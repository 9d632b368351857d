/*
 * Supplies fixed OLE DB parameter metadata for arrays of 64-bit signed integers. The private
 * constructor hands the array type descriptor and the matching input bind service to the base
 * class. Every override returns a constant and never reads the value passed in, so the results do
 * not depend on the array's length or contents.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayInt64
  internal sealed class ValueService__ArrayInt64 : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayInt64()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_I8, BindService_ParamIn__ArrayInt64.Instance)
    { }
    /// <summary>
    /// The constructor is private, so this static field holds the only instance; it is created once
    /// at type initialization and shared by all callers.
    /// </summary>
    public static readonly ValueService__ArrayInt64 Instance = new ValueService__ArrayInt64();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // Returns the size of a single element, not of the whole array, because value is never read.
      return lib.oledb.DBStructProps.SizeOf__I8;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      return 19;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // Twenty characters fit the widest value: -9223372036854775808 is nineteen digits plus the
      // minus sign.
      return 20/*19文字 + 符号の長さ*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 20/*19文字 + 符号の長さ*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I8;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 20/*19文字 + 符号の長さ*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 20/*19文字 + 符号の長さ*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I8;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayInt64
}//end of namespace fendevio.data.oledb.core.value_services
