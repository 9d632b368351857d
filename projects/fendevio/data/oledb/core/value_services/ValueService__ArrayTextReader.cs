/*
 * Supplies OLE DB parameter metadata for arrays of long wide-character text. The base class
 * receives the array type descriptor and its input bind service. No reader is consumed or
 * measured. The size query and every presentation length report int.MaxValue, and precision and
 * scale are 0.
 */
using fendevio.data.oledb.core.bind_services;
using fendevio.lib.structure;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayTextReader
  internal sealed class ValueService__ArrayTextReader : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayTextReader()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_LONGVARWCHAR, BindService_ParamIn__ArrayTextReader.Instance)
    { }
    /// <summary>
    /// This is the single instance, exposed here because the constructor is private.
    /// </summary>
    public static readonly ValueService__ArrayTextReader Instance = new ValueService__ArrayTextReader();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // Returns int.MaxValue without reading value, so the reported size never reflects how much
      // text the readers would actually yield.
      return int.MaxValue;
    }
    public override byte GetParamValuePrecision(object/*!*/value)
    {
      //[未定義動作]
      //「OleDbParameter.Precision プロパティ」参考資料には
      //「長さに意味のない可変長データ型では、0に設定」と記述されているが、
      //それは、Precision ではなく Size に適用されるケースだと考える。
      //Precision は、長さに意味のないデータである事の証しのような値だと考える。
      return 0;
    }
    public override byte GetParamValueScale(object/*!*/value)
    {
      return 0;
    }

    public override int GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // The Unicode, ANSI and binary lengths are all int.MaxValue, so no variant is marked unknown
      // with -1.
      return int.MaxValue;
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      return int.MaxValue;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      return int.MaxValue;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      // This matches the int result of 2147483647 by converting it through UIntPtrUtils.ToUIntPtr,
      // and the ANSI and binary bind-info variants do the same.
      return UIntPtrUtils.ToUIntPtr(int.MaxValue);
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      return UIntPtrUtils.ToUIntPtr(int.MaxValue);
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      return UIntPtrUtils.ToUIntPtr(int.MaxValue);
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayTextReader
}//end of namespace fendevio.data.oledb.core.value_services
