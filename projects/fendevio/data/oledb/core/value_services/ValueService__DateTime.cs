/*
 * Supplies fixed OLE DB parameter metadata for date-time values bound as DBTIMESTAMP. The base
 * class receives that descriptor and the matching input bind service. Each override returns a
 * constant and ignores the value, so precision and scale never vary with the actual fraction of a
 * second.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_DateTime
  internal sealed class ValueService__DateTime : ValueService
  {
    #region 構築・破棄

    private ValueService__DateTime()
      : base(DataType_OleDbTypeDescrs.sm_DBTIMESTAMP_DateTime, BindService_ParamIn__DateTime.Instance)
    { }
    /// <summary>
    /// This is the only instance, shared through this field since construction is private.
    /// </summary>
    public static readonly ValueService__DateTime Instance = new ValueService__DateTime();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the DBTIMESTAMP structure size, used both as the value size and as the binary
      // length.
      return lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // 29 is 19 characters for the date and time to the second, plus one decimal point, plus nine
      // fractional digits; this matches the scale of 9 below.
      return 29;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      //  2009-10-27 10:10:10.123456789 <<元のケースは小数部 9>>
      //12345678901234567890123456789

      return 9;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // All four text-length methods return this same fixed 40.
      return 40;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;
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
      return lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_DateTime
}//end of namespace fendevio.data.oledb.core.value_services
