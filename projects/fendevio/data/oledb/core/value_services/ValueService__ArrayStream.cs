/*
 * Supplies OLE DB parameter metadata for arrays of long binary data. The base class receives the
 * array type descriptor and the matching input bind service. No stream is ever read or measured.
 * The size query and every presentation length report int.MaxValue, while precision and scale are
 * 0.
 */
using fendevio.data.oledb.core.bind_services;
using fendevio.lib.structure;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayStream
  internal sealed class ValueService__ArrayStream : ValueService
  {
    #region 構築・破棄

    private ValueService__ArrayStream()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_LONGVARBINARY, BindService_ParamIn__ArrayStream.Instance)
    { }
    /// <summary>
    /// This is the sole shared instance, reachable only through this field because the constructor
    /// is private.
    /// </summary>
    public static readonly ValueService__ArrayStream Instance = new ValueService__ArrayStream();

    #endregion

    #region パブリック メソッド

    public override int GetParamValueSize(object/*!*/value)
    {
      // Returns int.MaxValue without touching value, so callers get the same bound for an empty
      // stream and a huge one.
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
      // The bind-info variants convert int.MaxValue through UIntPtrUtils.ToUIntPtr instead of
      // using a literal, which keeps all three nuint results equal to the int results, 2147483647.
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
  };//end of class ADT__ValueService_ArrayStream
}//end of namespace fendevio.data.oledb.core.value_services
