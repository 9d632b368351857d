/*
 * Supplies fixed OLE DB parameter metadata for arrays of 32-bit unsigned integers. The base class
 * receives the array type descriptor and its input bind service. Each override returns a constant
 * and ignores value, so every array gets the same answers.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayUInt32
  internal sealed class ValueService__ArrayUInt32 : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayUInt32()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_UI4, BindService_ParamIn__ArrayUInt32.Instance)
    { }
    /// <summary>
    /// This is the only instance, held here because the constructor is private.
    /// </summary>
    public static readonly ValueService__ArrayUInt32 Instance = new ValueService__ArrayUInt32();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of a single element, independent of array length.
      return lib.oledb.DBStructProps.SizeOf__UI4;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // The maximum, 4294967295, has ten digits and an unsigned value has no sign, so precision
      // and every text length are 10.
      return 10;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 10/*<<数>>*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 10/*<<数>>*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI4;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 10/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 10/*<<数>>*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__UI4;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayUInt32
}//end of namespace fendevio.data.oledb.core.value_services
