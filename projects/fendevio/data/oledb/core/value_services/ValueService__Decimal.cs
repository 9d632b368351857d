/*
 * Supplies OLE DB parameter metadata for decimal values. The base class receives the DECIMAL
 * descriptor and the matching input bind service. Size, binary length and text lengths are
 * constants. Precision and scale are the only results computed from the value itself, through
 * DecimalUtils.
 */
using fendevio.data.oledb.core.bind_services;
using fendevio.lib.structure;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Decimal
  internal sealed class ValueService__Decimal : ValueService
  {
    #region 構築・破棄

    private ValueService__Decimal()
      : base(DataType_OleDbTypeDescrs.sm_DECIMAL, BindService_ParamIn__Decimal.Instance)
    { }
    /// <summary>
    /// This is the sole shared instance, since the constructor is private.
    /// </summary>
    public static readonly ValueService__Decimal Instance = new ValueService__Decimal();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the fixed DECIMAL structure size, shared with the binary length whatever the
      // value.
      return lib.oledb.DBStructProps.DECIMAL.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Unboxes value as decimal; any other boxed type throws InvalidCastException, and null
      // throws NullReferenceException before DecimalUtils is reached.
      return DecimalUtils.GetPrecision((decimal)value);
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      // This uses the same unboxing as precision, so both methods need value to be a boxed
      // decimal.
      return DecimalUtils.GetScale((decimal)value);
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      //P 有効なNumeric型の全ての値が収まるように最大の値を返す。
      return 64;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      //P 有効なNumeric型の全ての値が収まるように最大の値を返す。
      return 64;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.DECIMAL.SizeOf;
    }

    /// <summary>
    /// The bind-info text lengths repeat the 64 of the int methods, so the two sets stay equal.
    /// </summary>
    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      //P 有効なNumeric型の全ての値が収まるように最大の値を返す。
      return 64;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      //P 有効なNumeric型の全ての値が収まるように最大の値を返す。
      return 64;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.DECIMAL.SizeOf;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Decimal
}//end of namespace fendevio.data.oledb.core.value_services
