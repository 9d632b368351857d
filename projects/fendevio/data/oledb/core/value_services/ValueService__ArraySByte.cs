/*
 * Supplies fixed OLE DB parameter metadata for arrays of 8-bit signed integers. The private
 * constructor passes the array type descriptor and its input bind service to the base class. Each
 * override returns a constant and ignores value, so a one-element array and a large array get
 * identical answers.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArraySByte
  internal sealed class ValueService__ArraySByte : ValueService
  {
    #region 構築・破棄

    private ValueService__ArraySByte()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_I1, BindService_ParamIn__ArraySByte.Instance)
    { }
    /// <summary>
    /// This is the single shared instance, because the private constructor blocks any other
    /// construction.
    /// </summary>
    public static readonly ValueService__ArraySByte Instance = new ValueService__ArraySByte();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of one element; the array length plays no part.
      return lib.oledb.DBStructProps.SizeOf__I1;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      return 3;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The widest text is -128, which is three digits plus the sign, giving 4; the ANSI and
      // bind-info variants repeat this number and must stay equal to it.
      return 4/*3文字 + 符号の長さ*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 4/*3文字 + 符号の長さ*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I1;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 4/*3文字 + 符号の長さ*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 4/*3文字 + 符号の長さ*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__I1;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArraySByte
}//end of namespace fendevio.data.oledb.core.value_services
