#region Using Directives

using fendevio.lib.structure ;
#endregion

namespace fendevio.lib.oledb
{
  /// <summary>
  /// These are the standard OLE DB initialization keywords, the text used in "Name=value;"
  /// connection strings. They are static readonly rather than const, so other assemblies read the
  /// value at run time instead of compiling it in.
  /// </summary>
  public static class StdPropName
  {
    /// <summary>
    /// Standard initialization property ID names.
    /// </summary>
    public static class Init
    {
      #region Modifyable properties
      /// <summary>
      /// Initialization property shows the name of the data source to which to connect.
      /// </summary>
      public static readonly string DataSource = "Data Source" ;

      /// <summary>
      /// Initialization property shows the network address used to establish a connection to a database.
      /// </summary>
      public static readonly string Location = "Location" ;

      /// <summary>
      /// Initialization property shows the name of the database used by the server.
      /// </summary>
      public static readonly string InitialCatalog = "Initial Catalog" ;

      /// <summary>
      /// Initialization property shows whether the server will be accessed using the current Windows account.
      /// </summary>
      public static readonly string IntegratedSecurity = "Integrated Security" ;

      /// <summary>
      /// OLE DB provider identifies user during work with database.
      /// </summary>
      public static readonly string UserID = "User ID" ;

      /// <summary>
      /// Password for @ref UserID.
      /// </summary>
      public static readonly string Password = "Password" ;

      /// <summary>
      /// Initialization property shows whether authentication information may be persisted by the data source.
      /// </summary>
      public static readonly string PersistSecurityInfo = "Persist Security Info" ;
      #endregion
    } ;
  } ;
}
