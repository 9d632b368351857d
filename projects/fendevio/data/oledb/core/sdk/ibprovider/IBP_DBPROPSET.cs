/*
 * Holds the ids of the InterBase provider's own OLE DB property sets: each set is a Guid, and each
 * property inside it is a uint id. Core_OleDbPropID pairs the two into TDBPropertyID values for
 * named parameters, dialects, ODS version and page size. There is no state and no call order, but
 * a property is addressed correctly only when its id is used with the Guid of the nested class
 * that declares it.
 */
namespace fendevio.data.oledb.core.sdk.ibprovider
{
    using System;

    /// <summary>
    /// Has one nested class per property set, each holding its own ID Guid and a PROPID class of
    /// ids that belong to that set alone.
    /// </summary>
    internal static class IBP_DBPROPSET
    {
        /// <summary>
        /// Property set read for information about the connected data source;
        /// Core_OleDbPropID.IBP_Info draws its four properties from here.
        /// </summary>
        public static class DATASOURCEINFO
        {
            /// <summary>
            /// Static readonly rather than const because a Guid cannot be a compile-time constant;
            /// it is built once, when the class is first used.
            /// </summary>
            public static readonly Guid ID = new Guid(0xD5781BA1, 0x7B97, 0x11D6, 0xAD, 0x1E, 0x00, 0xA0, 0xC9, 0x07, 0xDB, 0x93);

            /// <summary>
            /// The ids are uint, matching the second argument TDBPropertyID takes alongside the set
            /// Guid.
            /// </summary>
            public static class PROPID
            {
                public const uint IB_BASE = 65475u;
                /// <summary>
                /// Core_OleDbPropID reads this together with IB_CONNECTION_DIALECT, which is a
                /// separate property in the same set. The two values can differ, so code that needs
                /// the dialect of the current connection must use the other id.
                /// </summary>
                public const uint IB_DATABASE_DIALECT = 65478u;
                public const uint IB_DATABASE_PAGE_SIZE = 65482u;
                public const uint IB_DATABASE_CREATION_DATE = 65484u;
                public const uint IB_SAVEPOINT_SUPPORT = 65485u;
                public const uint IB_CLIENT = 65486u;
                public const uint IB_CLIENT_VERSION = 65487u;
                public const uint IB_CLIENT_NAME = 65488u;
                public const uint IB_CONNECTION_DIALECT = 65489u;
                public const uint IB_DATABASE_ODS_VERSION = 65490u;

            }
        }

        /// <summary>
        /// Property set holding the initialization properties for a connection;
        /// Core_OleDbPropID.IBP_Init takes the named-parameter prefix and rules from it.
        /// </summary>
        public static class INIT
        {
            /// <summary>
            /// Mixing up this Guid with DATASOURCEINFO.ID would send an initialization id into the
            /// information set, where the same number may address a different property.
            /// </summary>
            public static readonly Guid ID = new Guid(0xD5781BA0, 0x7B97, 0x11D6, 0xAD, 0x1E, 0x00, 0xA0, 0xC9, 0x07, 0xDB, 0x93);

            /// <summary>
            /// These ids mean something only under INIT.ID. For example, SQL_DIALECT is 7 here, and
            /// Core_OleDbPropID.Init.IntegratedSecurity is also 7 under the standard Init set Guid.
            /// The two are told apart only by the Guid each is paired with.
            /// </summary>
            public static class PROPID
            {
                public const uint CTYPE = 1u;
                public const uint ROLENAME = 3u;
                public const uint NUM_BUFFERS = 4u;
                public const uint SYS_ENCRYPT_PASSWORD = 5u;
                public const uint GARBAGE_COLLECT = 6u;
                public const uint SQL_DIALECT = 7u;
                public const uint AUTOCOMMIT = 8u;
                public const uint AUTOCOMMITLEVEL = 9u;
                public const uint BICURSOR = 10u;
                public const uint INNER_TRANS = 13u;
                public const uint TRUNCATE_CHAR = 14u;
                public const uint SCHEMA_CACHE = 15u;
                public const uint SUPPORT_ODBC_QUERY = 16u;
                public const uint FORCE_PREPARE_STMT = 17u;
                public const uint UNICODE_MODE = 18u;
                public const uint CLEAR_PARAM_INFO = 21u;
                public const uint AUTO_PARAM_DESCRIBE = 22u;
                /// <summary>
                /// Paired with INIT.ID to form Core_OleDbPropID.IBP_Init.NamedParamPrefix.
                /// </summary>
                public const uint NAMED_PARAM_PREFIX = 24u;
                public const uint IGNORE_UNPREPARE = 25u;
                public const uint EXEC_SP_NAMED_PARAM = 26u;
                public const uint AUTO_COMMIT_DDL = 28u;
                public const uint AUTO_COMMIT_DDL_LEVEL = 29u;
                public const uint ROWSET_VM_USING = 30u;
                public const uint NESTED_TRANS = 31u;
                public const uint IGNORE_ERR_PARAM = 34u;
                public const uint NESTED_TRANS_RULES = 35u;
                public const uint DBCLIENT_LIBRARY = 48u;
                public const uint DBCLIENT_TYPE = 49u;
                public const uint SUPPORT_SQUARE_DELIM_NAME = 50u;
                public const uint KEYWORDS_LIST = 51u;
                public const uint FIRST_WEEK_DAY = 52u;
                public const uint TR_ABORT_FLAGS = 53u;
                public const uint ENABLE_DB_TRIGGERS = 54u;
                public const uint ARRAY_TYPE = 55u;
                public const uint RESET_DS_TR_RULE = 56u;
                public const uint NUMERIC_I2_RULES = 57u;
                public const uint NUMERIC_I4_RULES = 58u;
                public const uint NUMERIC_I8_RULES = 59u;
                /// <summary>
                /// Директория с библиотеками ICU
                /// </summary>                
                public const uint ICU_LIBRARY = 60u;
                public const uint DBCLIENT_LOCK_RULES = 61u;
                public const uint CTYPE_USER = 62u;
                public const uint CTYPE_NONE = 63u;
                public const uint USER_TYPE_BOOLEAN = 64u;
                public const uint USER_TYPE_GUID = 65u;
                public const uint STMT_CACHE__TIME = 66u;
                public const uint STMT_CACHE__SIZE = 67u;
                public const uint STMT_CACHE__REQ_LIFE_TIME = 68u;
                public const uint ROWSET_FILE__SYS_FLAGS = 69u;
                public const uint ROWSET_FILE__WRITE_BLOCK_SIZE = 70u;
                public const uint ROWSET__MEMORY_USAGE = 71u;
                public const uint TEMP_FILE_DIR = 72u;
                public const uint DEFERRED_DATA = 73u;
                public const uint DBTIME_RULES = 74u;
                public const uint DBTIMESTAMP_RULES = 75u;
                public const uint MULTI_STMTS_EXEC_RULES = 76u;
                public const uint DEFERRED_OUT_PARAM = 77u;
                public const uint TEMP_STG__MEMORY_USAGE = 78u;
                public const uint IB_TR_PARAMS__READ_COMMITTED = 79u;
                public const uint IB_TR_PARAMS__REPEATABLE_READ = 80u;
                public const uint IB_TR_PARAMS__SERIALIZABLE = 81u;
                public const uint OPEN_ROWSET__SQL = 82u;
                /// <summary>
                /// Paired with INIT.ID to form Core_OleDbPropID.IBP_Init.NamedParamRules. Because
                /// these are const, each use compiles the number in directly, so a changed value
                /// takes effect only after every caller is rebuilt.
                /// </summary>
                public const uint NAMED_PARAM_RULES = 83u;
                public const uint ASYNCH_FETCH = 84u;
                public const uint RESET_DS_SESSION_SINKS_RULE = 85u;
                public const uint DBCLIENT_LIBRARY_64 = 86u;
                public const uint ICU_LIBRARY_64 = 87u;
                public const uint SCHEMA_LDR_CFG__CHECK_CONSTRAINTS = 88u;
                public const uint REMOTE__PROTOCOL_TYPE = 89u;
                public const uint REMOTE__PROTOCOL = 90u;
                public const uint REMOTE__WIRE_CRYPT = 91u;
                public const uint REMOTE__AUTH = 92u;
                public const uint REMOTE__WIRE_COMPRESSION = 93u;
                public const uint REMOTE__WIRE_COMPRESSION_LIBRARY = 94u;
                public const uint REMOTE__WIRE_COMPRESSION_LIBRARY_64 = 95u;
                public const uint REMOTE__PROTOCOL_ARCHITECTURE = 96u;
                public const uint ARRAY_RW_MODE = 97u;
                public const uint DBDATE_RULES = 98u;
                public const uint PROVIDER_ERROR_RULES = 100u;
                public const uint WCHARS_IN_UTF8_SYMBOL = 101u;
                public const uint SCHEMA_RESTRICTIONS = 102u;
                public const uint GUID_RULES = 103u;
                public const uint SCHEMA_LDR_CFG__DESCRIPTIONS = 104u;
                public const uint REMOTE__WIRE_COMPRESSION_TYPE = 128u;
                public const uint AUTO_INSERT_FIELD_RULE = 257u;
                public const uint AUTO_UPDATE_FIELD_RULE = 258u;
                public const uint SERVER_DATA_BACK_READ = 259u;
                public const uint MODIFY_TRANS_TYPE = 272u;
                public const uint MODIFY_TRANS_LEVEL = 273u;
                public const uint REFRESH_TRANS_TYPE = 274u;
                public const uint REFRESH_TRANS_LEVEL = 275u;
                /// <summary>
                /// The ids in this set are unique within the set, but they are not contiguous.
                /// </summary>
                public const uint ENABLE_UPDATABLE_ROWSET = 288u;
            }
        }


    }
}
