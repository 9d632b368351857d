/*
 * Description identifiers numbered implicitly from 0 in declaration order and grouped by three
 * prefixes: NetProviderConnectionString_, IBProviderConnectionString_ and OleDbConnectionString_.
 * Inserting a member shifts every later value by one.
 */
namespace fendevio.data.oledb.core_ui
{
    enum CoreUI_DescriptionID: int
    {
        NetProviderConnectionString_NestedTransRules,
        NetProviderConnectionString_ParameterMarkerFormat,

        IBProviderConnectionString_CType,
        IBProviderConnectionString_CTypeNone,
        IBProviderConnectionString_CTypeUser,
        IBProviderConnectionString_DbClientType,
        IBProviderConnectionString_DbClientLibrary,
        IBProviderConnectionString_DbClientLibrary64,
        IBProviderConnectionString_IcuLibrary,
        IBProviderConnectionString_IcuLibrary64,
        IBProviderConnectionString_UnicodeMode,

        /// <summary>
        /// Blank lines do not reset numbering: UnicodeMode above is 10, so RemoteProtocol is 11.
        /// </summary>
        IBProviderConnectionString_RemoteProtocol,
        IBProviderConnectionString_RemoteWireCrypt,
        IBProviderConnectionString_RemoteAuth,
        IBProviderConnectionString_RemoteProtocolType,
        IBProviderConnectionString_RemoteWireCompression,
        IBProviderConnectionString_RemoteWireCompressionType,
        IBProviderConnectionString_RemoteWireCompressionLibrary,
        IBProviderConnectionString_RemoteWireCompressionLibrary64,

        /// <summary>
        /// ArrayRwMode is 19, right after RemoteWireCompressionLibrary64 at 18.
        /// </summary>
        IBProviderConnectionString_ArrayRwMode,
        IBProviderConnectionString_WCharsInUtf8Symbol,

        IBProviderConnectionString_GuidRules,
        IBProviderConnectionString_SchemaRestrictions,

        IBProviderConnectionString_FirstWeekDay,

        IBProviderConnectionString_NestedTrans,
        IBProviderConnectionString_InnerTrans,

        IBProviderConnectionString_AutoCommit,

        /// <summary>
        /// The OleDbConnectionString_ members run from 27 to UserID at 36, making 37 members in
        /// all.
        /// </summary>
        OleDbConnectionString_DataSource,
        OleDbConnectionString_FileName,
        OleDbConnectionString_InitialCatalog,
        OleDbConnectionString_IntegratedSecurity,
        OleDbConnectionString_PersistSecurityInfo,
        OleDbConnectionString_Location,
        OleDbConnectionString_OleDbServices,
        OleDbConnectionString_Password,
        OleDbConnectionString_Provider,
        OleDbConnectionString_UserID,
    }
}
