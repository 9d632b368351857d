namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPLONGLONG = System.Nullable<System.Int64>;


  /// <summary>
  /// Converts string to a DBPropertyValue.Int64 type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_Int64
  {
    /// <summary>
    /// Returns null for null or all-whitespace input; values past the Int64 range throw
    /// OverflowException, and non-numeric text throws FormatException.
    /// </summary>
    public static tag_DBPROPLONGLONG
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes whitespace-only text count as absent rather than a format error.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      Int64 value = Int64.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type Int64
      return value;
    }
  }
}
