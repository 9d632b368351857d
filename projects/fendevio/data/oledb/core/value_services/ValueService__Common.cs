/*
 * Supplies OLE DB parameter metadata for values of any type, bound as a VARIANT through the object
 * input bind service. Only the size is known, the VARIANT structure size. Every text and binary
 * length is reported as unknown: -1 from the int methods and 0 from the nuint bind-info methods.
 */
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Common
  internal sealed class ValueService__Common : ValueService
  {
    #region 構築・破棄

    private ValueService__Common()
      : base(DataType_OleDbTypeDescrs.sm_VARIANT, BindService_ParamIn__Object.Instance)
    { }
    /// <summary>
    /// This is the single shared instance; the private constructor allows no other.
    /// </summary>
    public static readonly ValueService__Common Instance = new ValueService__Common();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // Returns the fixed VARIANT size whatever the value holds, so a long string or a small
      // number gets the same size.
      return lib.oledb.DBStructProps.VARIANT.SizeOf;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      return 0;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return -1;//[未知]
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return -1;//[未知]
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return -1;//[未知]
    }

    /// <summary>
    /// The nuint variants cannot return -1, so 0 stands for unknown here, matching the -1 of the
    /// int methods above.
    /// </summary>
    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 0;//[未知]
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 0;//[未知]
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return 0;//[未知]
    }

    #endregion
  };//end of class ADT__ValueService_Common
}//end of namespace fendevio.data.oledb.core.value_services
