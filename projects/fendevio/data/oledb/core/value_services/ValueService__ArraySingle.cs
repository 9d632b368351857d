/*
 * Supplies fixed OLE DB parameter metadata for arrays of single-precision floats. The base class
 * receives the array type descriptor and the matching input bind service. Each override returns a
 * constant and never inspects value.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArraySingle
  internal sealed class ValueService__ArraySingle : ValueService
  {
    #region 構築・破棄

    private ValueService__ArraySingle()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_R4, BindService_ParamIn__ArraySingle.Instance)
    { }
    /// <summary>
    /// This is the only instance, since the constructor is private; callers share it.
    /// </summary>
    public static readonly ValueService__ArraySingle Instance = new ValueService__ArraySingle();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of one element, independent of how many elements the array holds.
      return lib.oledb.DBStructProps.SizeOf__R4;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Precision is a fixed 7 and scale a fixed 0 for every value, whatever digits it actually
      // carries.
      return 7;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The text bound of 40 is repeated in the ANSI and both bind-info text methods, so changing
      // one without the others makes them disagree.
      return 40;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__R4;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__R4;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArraySingle
}//end of namespace fendevio.data.oledb.core.value_services
