/*
 * Groups keyword strings into three sets of constants: IBP holds lower-case, underscore-separated
 * keywords, STD holds space-separated keywords such as "Data Source", and SYS holds Provider, File
 * Name and two names prefixed NetProv:.
 */
namespace fendevio.data.oledb.core
{
    static class Core_ConnectionPropertyNames
    {
        /// <summary>
        /// Each library keyword has a _64 twin: dbclient_library pairs with dbclient_library_64 and
        /// icu_library with icu_library_64.
        /// </summary>
        public static class IBP
        {
            public const string role = "role";
            public const string ctype = "ctype";
            public const string ctype_none = "ctype_none";
            public const string auto_commit = "auto_commit";
            public const string dbclient_type = "dbclient_type";
            public const string dbclient_library = "dbclient_library";
            public const string dbclient_library_64 = "dbclient_library_64";
            public const string icu_library = "icu_library";
            public const string icu_library_64 = "icu_library_64";
            public const string named_param_prefix = "named_param_prefix";
            public const string nested_trans = "nested_trans";
        }

        /// <summary>
        /// Spaces and capitals are part of these values, so "User ID" and "UserID" are different
        /// strings.
        /// </summary>
        public static class STD
        {
            public const string DataSource = "Data Source";
            public const string InitCatalog = "Initial Catalog";
            public const string Location = "Location";
            public const string PersistSecurityInfo = "Persist Security Info";
            public const string UserID = "User ID";
            public const string Password = "Password";
            public const string IntegratedSecurity = "Integrated Security";
            public const string OleDbServices = "OLE DB Services";
        }

        /// <summary>
        /// The NetProv: prefix, with its colon, sets the last two keywords apart from the names in
        /// the other groups.
        /// </summary>
        public static class SYS
        {
            public const string Provider = "Provider";
            public const string FileName = "File Name";
            public const string NestedTransRules = "NetProv:NestedTransRules";
            public const string ParameterMarkerFormat = "NetProv:ParameterMarkerFormat";
        }
    }
}
