using fendevio.lib.com ;

using fendevio.lib.structure ;

namespace fendevio.lib.com.HResultCode_Extensions
{
  /// <summary>
  /// These are extension methods, visible only where this namespace is imported. ok is stricter
  /// than succeeded: S_FALSE and other non-negative codes succeed but are not ok, so code that must
  /// tell them apart has to test ok. The OLE DB checks are separate HResultUtils calls, not aliases
  /// of failed and succeeded.
  /// </summary>
  public static class HResultCode_Methods
  {
    /// <summary>
    /// Determines whether the specified code is <code>S_OK</code>.
    /// </summary>
    /// <param name="code">
    /// The result code.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified code is OK; otherwise, <c>false</c>.
    /// </returns>
    public static bool ok( this HResultCode code) { return code == HResultCode.S_OK ; }
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Determines whether the specified code is COM failure code.
    /// </summary>
    /// <param name="code">
    /// The result code.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified code is COM failure; otherwise, <c>false</c>.
    /// </returns>
    public static bool failed( this HResultCode code) { return HResultUtils.FAILED( code) ; }

    /// <summary>
    /// Determines whether the specified code is a COM success code.
    /// </summary>
    /// <param name="code">
    /// The result code.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified code is COM success; otherwise, <c>false</c>.
    /// </returns>
    public static bool succeeded( this HResultCode code) { return HResultUtils.SUCCEEDED( code) ; }
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Determines whether the specified code is OLE DB failure code.
    /// </summary>
    /// <param name="code">
    /// The result code.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified code is OLE DB failure; otherwise, <c>false</c>.
    /// </returns>
    public static bool oledb_failed( this HResultCode code) { return HResultUtils.OLEDB_FAILED( code) ; }

    /// <summary>
    /// Determines whether the specified code is OLE DB success code.
    /// </summary>
    /// <param name="code">
    /// The result code.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the specified code is OLE DB success; otherwise, <c>false</c>.
    /// </returns>
    public static bool oledb_succeeded( this HResultCode code) { return HResultUtils.OLEDB_SUCCEEDED( code) ; }
    // ---------------------------------------------------------------------------------------------
  } ;
}
