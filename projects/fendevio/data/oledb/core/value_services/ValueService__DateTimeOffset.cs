/*
 * Supplies fixed OLE DB parameter metadata for date-times with a UTC offset, bound as
 * DBTIMESTAMPOFFSET. The base class receives that descriptor and the matching input bind service.
 * Each override returns a constant and never reads value, so the offset and fraction in the actual
 * value do not affect any result.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_DateTimeOffset
  internal sealed class ValueService__DateTimeOffset : ValueService
  {
    #region 構築・破棄

    private ValueService__DateTimeOffset()
      : base(DataType_OleDbTypeDescrs.sm_DBTIMESTAMPOFFSET, BindService_ParamIn__DateTimeOffset.Instance)
    { }
    /// <summary>
    /// This is the single instance; the private constructor makes this field the only way to reach
    /// it.
    /// </summary>
    public static readonly ValueService__DateTimeOffset Instance = new ValueService__DateTimeOffset();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // This is the DBTIMESTAMPOFFSET structure size, shared by the value size and the binary
      // length.
      return lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // 36 is the 29 characters of a timestamp with nine fractional digits, plus a space, plus six
      // characters for an offset such as +10:10.
      return 36;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      //  2009-10-27 10:10:10.123456789 +10:10 <<元のケースは小数部 9>>
      //12345678901234567890123456789012345678

      return 9;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // All four text-length methods return this same 40.
      return 40;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 40;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;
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
      return lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_DateTimeOffset
}//end of namespace fendevio.data.oledb.core.value_services
