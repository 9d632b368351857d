namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPULONGLONG = System.Nullable<System.UInt64>;


  /// <summary>
  /// Converts string to a DBPropertyValue.UInt64 type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_UInt64
  {
    /// <summary>
    /// Returns null for null or all-whitespace input; a negative value throws OverflowException
    /// because the type is unsigned.
    /// </summary>
    public static tag_DBPROPULONGLONG
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes whitespace-only text count as absent rather than a format error.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      UInt64 value = UInt64.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type UInt64
      return value;
    }
  }
}
