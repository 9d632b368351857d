namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPBYTE = System.Nullable<System.Byte>;


  /// <summary>
  /// Converts string to a DBPropertyValue.Byte type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_Byte
  {
    /// <summary>
    /// Returns null for null or all-whitespace input, otherwise the parsed value; text outside
    /// 0..255 such as "256" throws OverflowException, and non-numeric text throws FormatException.
    /// </summary>
    public static tag_DBPROPBYTE
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes "  " count as absent rather than reach Parse and fail with a
      // FormatException.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      Byte value = Byte.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type Byte
      return value;
    }
  }
}
