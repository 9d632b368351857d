using fendevio.data.oledb.core.bind_services;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System.Diagnostics;

namespace fendevio.data.oledb.core.value_services
{ //C ADT__ValueService_ArrayString
  /// <summary>
  /// Value service for string array parameters; lengths come from the longest element, so they are
  /// computed from the value each time.
  /// </summary>
  internal sealed class ValueService__ArrayString : ValueService
  {
    private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__ArrayString;

    #region 構築・破棄

    private ValueService__ArrayString()
      : base(DataType_OleDbTypeDescrs.sm_ARRAY_VARWCHAR, BindService_ParamIn__ArrayString.Instance)
    { }
    public static readonly ValueService__ArrayString Instance = new ValueService__ArrayString();

    #endregion

    #region パブリック メソッド

    /// <summary>
    /// Scans every element; null elements are skipped, and an empty or all-null array yields 0. A
    /// non-string element makes the cast throw.
    /// </summary>
    public override int GetParamValueSize(object/*!*/value)
    {
      //[制約仕様備考][重大度:発生しない想定][第一版]
      //配列に含まれる各要素の Unicode 表現の最大の長さを返す。
      //要素が null になる場合は無視する。

      int _max_length = 0;

      foreach (object value2 in (System.Array)value)
      {
        if (value2 != null)
        {
          // Length counts UTF-16 code units, e.g. "abc" gives 3.
          int a_len = ((string)value2).Length;

          if (_max_length < a_len)
          {
            _max_length = a_len;
          }
        }
      }

      return _max_length;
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
      //[制約仕様]
      //文字列の長さをそのまま返す。

      return GetParamValueSize(value);//[カスタマイズポイント]
    }
    public override int GetAnsiTextPresentationLength(object/*!*/value)
    {
      //[制約仕様備考]
      //Unicode の場合と異なり配列の最大長の文字数単位で返す事は
      //できない。配列の最大長の文字数単位で返すことは致命的な不具合に
      //成りかねない危険があるので、
      //-1 を返す事により、Unicodeに処理を委ねる。

      return -1;
    }
    public override int GetBinaryPresentationLength(object/*!*/value)
    {
      //[判断基準]
      //oledbの提供するバイナリデータの長さにおける最大の型で返す。
      //int, int の結果が, int に収まらない場合は、-1を返す。

      int len = GetParamValueSize(value);

      //[配列要素数のオーバーフロー回避]
      if ((int.MaxValue / DBStructProps.SizeOf__WCHAR) < len)
      {
        //M 配列要素数がオーバーフローする為、Invalid を返す。
        return -1;
      }

      return len * DBStructProps.SizeOf__WCHAR;
    }

    public override nuint ParamBindInfo__GetUnicodeTextPresentationLength(object/*!*/value)
    {
      //値からDBTYPE_WSTR｜DBTYPE_BYREF型の DBBINDSTATUS_ISLONG が false の パラメタ
      //の長さを取得する際使用。

      //P 配列要素の最大の長さを返す。
      return UIntPtrUtils.ToUIntPtr(GetParamValueSize(value));
    }
    public override nuint ParamBindInfo__GetAnsiTextPresentationLength(object/*!*/value)
    {
      //[不整合用心]
      //値から DBTYPE_STR｜DBTYPE_BYREF 型の DBBINDSTATUS_ISLONG が false
      //のパラメタの長さを取得する際使用。

      //P Unicode の時のみ使われる為 0 を返す。
      return 0;
    }
    public override nuint ParamBindInfo__GetBinaryPresentationLength(object/*!*/value)
    {
      //値から DBTYPE_BYTES｜DBTYPE_BYREF 型の DBBINDSTATUS_ISLONG が false
      //のパラメタの長さを取得する際使用。

      uint item__length = ToUnsigned.Exec(GetParamValueSize(value));

      //[配列要素数のオーバーフロー回避]
      if ((UIntPtrUtils.MaxValue / DBStructProps.SizeOf__WCHAR) < item__length)
      {
        ThrowSysError.overflow_memory_size(c_ErrSrcID);
      }

      // The multiply cannot wrap here because the check above bounds item__length.
      return UIntPtrUtils.Mult(item__length, DBStructProps.SizeOf__WCHAR);
    }

    #endregion

    #region プライベート メソッド

    [Conditional("DEBUG")]
    private static void Debug__CheckValue(object value)
    {
    }

    #endregion
  };//end of class ADT__ValueService_ArrayString
}//end of namespace fendevio.data.oledb.core.value_services
