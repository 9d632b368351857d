/*
 * Supplies fixed OLE DB parameter metadata for arrays of 16-bit unsigned integers. The base class
 * receives the array type descriptor and the matching input bind service. Each override returns a
 * constant and never reads value, so array length does not affect any result.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayUInt16
  internal sealed class ValueService__ArrayUInt16 : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayUInt16()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_UI2, BindService_ParamIn__ArrayUInt16.Instance)
    { }
    /// <summary>
    /// This is the single shared instance, since construction is private.
    /// </summary>
    public static readonly ValueService__ArrayUInt16 Instance = new ValueService__ArrayUInt16();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of one element, not the array's total size.
      return lib.oledb.DBStructProps.SizeOf__UI2;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      return 5;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The widest value, 65535, has five digits and no sign is ever needed, so text length and
      // precision are both 5.
      return 5/*<<数>>*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 5/*<<数>>*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI2;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 5/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 5/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI2;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayUInt16
}//end of namespace fendevio.data.oledb.core.value_services
