/*
 * Supplies fixed OLE DB parameter metadata for double-precision floats bound as R8. The base class
 * receives that descriptor and the matching input bind service. Each override returns a constant
 * and ignores the value.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Double
  internal sealed class ValueService__Double : ValueService
  {
    #region 構築・破棄

    private ValueService__Double()
      : base(DataType_OleDbTypeDescrs.sm_R8, BindService_ParamIn__Double.Instance)
    { }
    /// <summary>
    /// This is the only instance; construction is private, so callers share this field.
    /// </summary>
    public static readonly ValueService__Double Instance = new ValueService__Double();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // The eight-byte R8 size serves both as the value size and as the binary length.
      return lib.oledb.DBStructProps.SizeOf__R8;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Precision is a fixed 15 and scale a fixed 0 for every value, regardless of its magnitude
      // or fraction.
      return 15;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // All four text-length methods share this fixed 40, so a change here must be copied to the
      // others.
      return 40;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__R8;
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
      return lib.oledb.DBStructProps.SizeOf__R8;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Double
}//end of namespace fendevio.data.oledb.core.value_services
