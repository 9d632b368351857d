/*
 * Supplies fixed OLE DB parameter metadata for a single character, described as WCHAR. The base
 * class receives that descriptor and the matching input bind service. Each override returns a
 * constant, and only the ANSI length is left unknown.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Char
  internal sealed class ValueService__Char : ValueService
  {
    #region 構築・破棄

    private ValueService__Char()
      : base(DataType_OleDbTypeDescrs.sm_WCHAR, BindService_ParamIn__Char.Instance)
    { }
    /// <summary>
    /// This is the single shared instance, since construction is private.
    /// </summary>
    public static readonly ValueService__Char Instance = new ValueService__Char();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // The size is counted in characters, so it is 1, while the binary length below is counted in
      // bytes of one WCHAR.
      return 1;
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
      return 1;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      // The ANSI length is marked unknown with -1 here, and with 0 in the nuint bind-info variant
      // because an unsigned result cannot be negative.
      return -1;//[未知]
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__WCHAR;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 1;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 0;//[未知]
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__WCHAR;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Char
}//end of namespace fendevio.data.oledb.core.value_services
