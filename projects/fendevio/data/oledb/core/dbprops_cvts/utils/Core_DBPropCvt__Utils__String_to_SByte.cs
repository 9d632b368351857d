namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPSBYTE = System.Nullable<System.SByte>;


  /// <summary>
  /// Converts string to a DBPropertyValue.SByte type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_SByte
  {
    /// <summary>
    /// Returns null for null or all-whitespace input; text outside -128..127 such as "128" throws
    /// OverflowException.
    /// </summary>
    public static tag_DBPROPSBYTE
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes whitespace-only text count as absent rather than a format error.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      SByte value = SByte.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type SByte
      return value;
    }
  }
}
