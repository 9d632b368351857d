/*
 * Holds the fixed GUIDs and small constants the OLE DB interop needs: interface IDs, schema rowset
 * IDs, column-ID GUIDs, service class IDs, handle sentinels and procedure type codes. Each Guid is
 * parsed from its string once, while its holder class initialises, and kept in a static readonly
 * field. Callers should compare against these with == rather than build new values. Nothing here
 * has behaviour; correctness rests on each string matching the native header value exactly.
 */
using System;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// Interface identifiers of the OLE DB interfaces (oledb.h, transact.h, msdasc.h) and of the
    /// IBProvider wide-char stream (native.IBP_ISequentialStream_WideChar).
    /// </summary>
    public static class StdOleDbIID
    {
        /// <summary>
        /// Guid(string) accepts this hyphenated 8-4-4-4-12 form. A malformed literal would throw
        /// FormatException while the class initialises and make every member of it unusable. A
        /// well-formed but wrong value is worse: the object simply answers E_NOINTERFACE, with no
        /// hint of which digit differs.
        /// </summary>
        public static readonly Guid IID_IAccessor = new Guid("0c733a8c-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IColumnsInfo = new Guid("0c733a11-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IColumnsRowset = new Guid("0c733a10-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ICommandPrepare = new Guid("0c733a26-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ICommandProperties = new Guid("0c733a79-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ICommandText = new Guid("0c733a27-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ICommandWithParameters = new Guid("0c733a64-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBCreateCommand = new Guid("0c733a1d-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBCreateSession = new Guid("0c733a5d-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBDataSourceAdmin = new Guid("0c733a7a-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBInfo = new Guid("0c733a89-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBInitialize = new Guid("0c733a8b-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBProperties = new Guid("0c733a8a-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IDBSchemaRowset = new Guid("0c733a7b-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IErrorRecords = new Guid("0c733a67-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IGetDataSource = new Guid("0c733a75-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IMultipleResults = new Guid("0c733a90-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_IRowset = new Guid("0c733a7c-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ISQLErrorInfo = new Guid("0c733a74-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ISourcesRowset = new Guid("0c733a1e-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ITransactionJoin = new Guid("0c733a5e-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ITransactionLocal = new Guid("0c733a5f-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ITransactionObject = new Guid("0c733a60-2a1c-11ce-ade5-00aa0044773d");
        public static readonly Guid IID_ISequentialStream = new Guid("0c733a30-2a1c-11ce-ade5-00aa0044773d");

        /// <summary>
        /// ITransaction comes from transact.h and belongs to a different ID family from the oledb.h
        /// interfaces above. Keep it apart when adding entries, so the grouping by header stays
        /// readable.
        /// </summary>
        public static readonly Guid IID_ITransaction = new Guid("0fb15084-af41-11ce-bd2b-204c4f4f5020");

        /// <summary>
        /// These are the two msdasc.h interfaces. IDataInitialize is the interface of the object
        /// named by SvcClassID.CLSID_MSDAINITIALIZE, so the two IDs are used together when creating
        /// that object.
        /// </summary>
        public static readonly Guid IID_IDBPromptInitialize = new Guid("2206ccb0-19c1-11d1-89e0-00c04fd7a829");
        public static readonly Guid IID_IDataInitialize = new Guid("2206ccb1-19c1-11d1-89e0-00c04fd7a829");

        /// <summary>
        /// This ID comes from no standard header, so any change must match the provider's own
        /// declaration rather than the OLE DB headers. Providers that do not implement it reject
        /// the request like any unknown interface.
        /// </summary>
        public static readonly Guid IID_IBP_ISequentialStream_WideChar = new Guid("769a128f-04bf-11d8-ae8b-00a0c907db93");
    }

    /// <summary>
    /// Schema rowset identifiers (DBSCHEMA_* of oledb.h).
    /// </summary>
    public static class StdSchemaID
    {
        /// <summary>
        /// Each of these is passed as the schema argument of IDBSchemaRowset to pick which rowset
        /// comes back. The values are not contiguous (for example, 1b is followed by 1e), so an ID
        /// can never be computed from a base plus an index; each must be copied exactly.
        /// </summary>
        public static readonly Guid ASSERTIONS = new Guid("c8b52210-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid CATALOGS = new Guid("c8b52211-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid CHARACTER_SETS = new Guid("c8b52212-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid COLLATIONS = new Guid("c8b52213-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid COLUMNS = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid CHECK_CONSTRAINTS = new Guid("c8b52215-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid CONSTRAINT_COLUMN_USAGE = new Guid("c8b52216-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid CONSTRAINT_TABLE_USAGE = new Guid("c8b52217-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid KEY_COLUMN_USAGE = new Guid("c8b52218-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid REFERENTIAL_CONSTRAINTS = new Guid("c8b52219-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TABLE_CONSTRAINTS = new Guid("c8b5221a-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid COLUMN_DOMAIN_USAGE = new Guid("c8b5221b-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid INDEXES = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid COLUMN_PRIVILEGES = new Guid("c8b52221-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TABLE_PRIVILEGES = new Guid("c8b52222-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid USAGE_PRIVILEGES = new Guid("c8b52223-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid PROCEDURES = new Guid("c8b52224-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid SCHEMATA = new Guid("c8b52225-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid SQL_LANGUAGES = new Guid("c8b52226-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid STATISTICS = new Guid("c8b52227-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TABLES = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TRANSLATIONS = new Guid("c8b5222a-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid PROVIDER_TYPES = new Guid("c8b5222c-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid VIEWS = new Guid("c8b5222d-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid VIEW_COLUMN_USAGE = new Guid("c8b5222e-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid VIEW_TABLE_USAGE = new Guid("c8b5222f-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid PROCEDURE_PARAMETERS = new Guid("c8b522b8-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid FOREIGN_KEYS = new Guid("c8b522c4-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid PRIMARY_KEYS = new Guid("c8b522c5-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid PROCEDURE_COLUMNS = new Guid("c8b522c9-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TABLES_INFO = new Guid("c8b522e0-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TRUSTEE = new Guid("c8b522ef-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid TABLE_STATISTICS = new Guid("c8b522ff-5cf3-11ce-ade5-00aa0044773d");
        /// <summary>
        /// This is the last entry taken from oledb.h. The field after it is specific to one
        /// provider and is not part of the standard DBSCHEMA_* list.
        /// </summary>
        public static readonly Guid CHECK_CONSTRAINTS_BY_TABLE = new Guid("c8b52301-5cf3-11ce-ade5-00aa0044773d");
        /// <summary>
        /// The InterBase provider's own schema of array field dimensions. Its GUID is not in the
        /// source; this one is a placeholder that matches no provider schema, so the provider
        /// reports the schema as not supported.
        /// </summary>
        public static readonly Guid IBP_FIELD_DIMENSIONS = new Guid("56aec4a4-fa56-4bde-a2f9-a4318c27dc92");
    }

    /// <summary>
    /// GUIDs of the OLE DB column identifiers (oledb.h).
    /// </summary>
    public static class DBGuid
    {
        /// <summary>
        /// The columns of a column rowset (DBCOLUMN_*).
        /// </summary>
        public static readonly Guid DBCIDGUID = new Guid("0c733a81-2a1c-11ce-ade5-00aa0044773d");

        /// <summary>
        /// Special columns such as the self bookmark.
        /// </summary>
        public static readonly Guid DBCOL_SPECIALCOL = new Guid("c8b52232-5cf3-11ce-ade5-00aa0044773d");

        /// <summary>
        /// The provider's default command dialect (ICommandText::SetCommandText).
        /// </summary>
        public static readonly Guid DBGUID_DEFAULT = new Guid("c8b521fb-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>
    /// Class identifiers of the OLE DB service components (msdasc.h).
    /// </summary>
    public static class SvcClassID
    {
        /// <summary>
        /// The data initialization object (IDataInitialize).
        /// </summary>
        public static readonly Guid CLSID_MSDAINITIALIZE = new Guid("2206cdb0-19c1-11d1-89e0-00c04fd7a829");

        /// <summary>
        /// The data links prompt object.
        /// </summary>
        public static readonly Guid CLSID_PDPO = new Guid("ccb4ec60-b9dc-11d1-ac80-00a0c9034873");
    }

    /// <summary>
    /// Special values of OLE DB handles and counts.
    /// </summary>
    public static class DBConst
    {
        /// <summary>
        /// No accessor (a null HACCESSOR).
        /// </summary>
        public const nuint InvalidAccesorHandle = 0;

        /// <summary>
        /// DB_COUNTUNAVAILABLE: the provider cannot tell the number of rows.
        /// </summary>
        public static readonly IntPtr CountUnavailable = new IntPtr(-1);
    }

    /// <summary>
    /// Procedure types of the PROCEDURES schema rowset (DB_PT_*).
    /// </summary>
    public enum DB_PROCEDURE : short
    {
        /// <summary>
        /// The short base type matches the 2-byte procedure type column of the PROCEDURES schema
        /// rowset, so a raw read of that column can be cast directly. Numbering starts at 1, so a
        /// zero read from a buffer maps to no member.
        /// </summary>
        UNKNOWN = 1,
        PROCEDURE = 2,
        FUNCTION = 3
    }
}
