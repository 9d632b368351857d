/*
 * Supplies fixed OLE DB parameter metadata for single boolean values. The base class receives the
 * BOOL type descriptor and the matching input bind service. Each override returns a constant and
 * ignores the value, so true and false get identical answers.
 */
using fendevio.data.oledb.core.bind_services;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_Boolean
  internal sealed class ValueService__Boolean : ValueService
  {
    #region 構築・破棄

    private ValueService__Boolean()
      : base(DataType_OleDbTypeDescrs.sm_BOOL, BindService_ParamIn__Boolean.Instance)
    { }
    /// <summary>
    /// This is the sole instance; the private constructor keeps callers on this shared field.
    /// </summary>
    public static readonly ValueService__Boolean Instance = new ValueService__Boolean();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // The OLE DB BOOL size serves both as the value size and as the binary length, keeping the
      // two equal.
      return lib.oledb.DBStructProps.SizeOf__BOOL;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      // Precision and scale are 0 because no digit count applies to a boolean.
      return 0;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // "False" has five characters and is longer than "True" with four, so 5 fits either value.
      return 5/*"True"又は"False"*/;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 5/*"True"又は"False"*/;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__BOOL;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      return 5/*"True"又は"False"*/;
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return 5/*"True"又は"False"*/;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return lib.oledb.DBStructProps.SizeOf__BOOL;
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_Boolean
}//end of namespace fendevio.data.oledb.core.value_services
