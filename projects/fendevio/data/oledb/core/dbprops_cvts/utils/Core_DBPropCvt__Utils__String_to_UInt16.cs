namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPUSHORT = System.Nullable<System.UInt16>;


  /// <summary>
  /// Converts string to a DBPropertyValue.UInt16 type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_UInt16
  {
    /// <summary>
    /// Returns null for null or all-whitespace input; a negative value such as "-1" throws
    /// OverflowException because the type is unsigned.
    /// </summary>
    public static tag_DBPROPUSHORT
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes whitespace-only text count as absent rather than a format error.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      UInt16 value = UInt16.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type UInt16
      return value;
    }
  }
}
