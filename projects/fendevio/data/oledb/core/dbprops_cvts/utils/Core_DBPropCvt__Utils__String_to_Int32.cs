namespace fendevio.data.oledb.core.dbprops_cvts.utils
{
  using System;
  using tag_DBPROPLONG = System.Nullable<System.Int32>;


  /// <summary>
  /// Converts string to a DBPropertyValue.Int32 type value
  /// which can then be converted by other converters.
  /// If null is given, returns null. If stripping whitespace 
  /// results in empty string, returns null.
  /// <para/>
  /// sealed internal static class.
  /// </summary>
  internal static class
  Core_DBPropCvt__Utils__String_to_Int32
  {
    /// <summary>
    /// Returns null for null or all-whitespace input; invariant culture keeps the result the same
    /// whatever the thread culture, so " -5 " gives -5 everywhere.
    /// </summary>
    public static tag_DBPROPLONG
    Exec(string strValue)
    {
      if (strValue == null)
        return null;

      // Trimming first makes whitespace-only text count as absent rather than a format error.
      strValue = strValue.Trim();
      if (strValue.Length == 0)
        return null;

      // may throw
      Int32 value = Int32.Parse(
        strValue,
        System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture);

      // warning: nullable knows nothing about backing type Int32
      return value;
    }
  }
}
