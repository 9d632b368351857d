/*
 * Supplies fixed OLE DB parameter metadata for arrays of time spans, described with the DBTIME2
 * type. The base class receives that array descriptor and the matching input bind service. Each
 * override returns a constant and ignores value.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayTimeSpan
  internal sealed class ValueService__ArrayTimeSpan : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayTimeSpan()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_DBTIME2, BindService_ParamIn__ArrayTimeSpan.Instance)
    { }
    /// <summary>
    /// This is the shared single instance; the private constructor prevents any other.
    /// </summary>
    public static readonly ValueService__ArrayTimeSpan Instance = new ValueService__ArrayTimeSpan();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the size of one DBTIME2 structure, used for both the value size and the binary
      // length, so the two always match.
      return lib.oledb.DBStructProps.DBTIME2.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Precision 18 with scale 9 is fixed, so fractional seconds are always described with nine
      // digits whatever the actual value.
      return 18;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 9;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // All four text-length methods return this same bound of 40.
      return 40;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.DBTIME2.SizeOf;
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
      return lib.oledb.DBStructProps.DBTIME2.SizeOf;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayTimeSpan
}//end of namespace fendevio.data.oledb.core.value_services
