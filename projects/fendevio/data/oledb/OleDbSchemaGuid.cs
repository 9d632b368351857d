/*
 * Publishes the schema-rowset identifiers that callers pass when they ask a connection for schema
 * information. The first three identifiers are literal GUIDs specific to this provider. Every
 * other entry is copied from StdSchemaID when the class is first initialized. Guid cannot be a
 * const, so each identifier is a static readonly field, set once and shared by all users.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using fendevio.lib.oledb;

namespace fendevio.data.oledb
{
    /// <summary>
    /// Silences the code-analysis rule about uncalled private code for this class.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public static class OleDbSchemaGuid
    {
        /// <summary>
        /// These three literals differ only in the first field (…c9b, …c9c, …c9d) and share every
        /// other component. Keep them distinct if more are added.
        /// </summary>
        public static readonly Guid SchemaGuids = new Guid(0xf3264c9b, 0x1860, 0x4dfe, 0xb7, 0x1b, 0x29, 0x61, 0xb2, 0xea, 0x91, 0xbd);
        public static readonly Guid DbInfoKeywords = new Guid(0xf3264c9c, 0x1860, 0x4dfe, 0xb7, 0x1b, 0x29, 0x61, 0xb2, 0xea, 0x91, 0xbd);
        public static readonly Guid DbInfoLiterals = new Guid(0xf3264c9d, 0x1860, 0x4dfe, 0xb7, 0x1b, 0x29, 0x61, 0xb2, 0xea, 0x91, 0xbd);
        
        /// <summary>
        /// From here on, each field copies the matching StdSchemaID value, so both names always
        /// yield the same Guid.
        /// </summary>
        public static readonly Guid Assertions = StdSchemaID.ASSERTIONS;
        public static readonly Guid Catalogs = StdSchemaID.CATALOGS;
        public static readonly Guid Character_Sets = StdSchemaID.CHARACTER_SETS;
        public static readonly Guid Collations = StdSchemaID.COLLATIONS;
        public static readonly Guid Columns = StdSchemaID.COLUMNS;
        public static readonly Guid Check_Constraints = StdSchemaID.CHECK_CONSTRAINTS;
        public static readonly Guid Constraint_Column_Usage = StdSchemaID.CONSTRAINT_COLUMN_USAGE;
        public static readonly Guid Constraint_Table_Usage = StdSchemaID.CONSTRAINT_TABLE_USAGE;
        public static readonly Guid Key_Column_Usage = StdSchemaID.KEY_COLUMN_USAGE;
        public static readonly Guid Referential_Constraints = StdSchemaID.REFERENTIAL_CONSTRAINTS;
        public static readonly Guid Table_Constraints = StdSchemaID.TABLE_CONSTRAINTS;
        public static readonly Guid Column_Domain_Usage = StdSchemaID.COLUMN_DOMAIN_USAGE;
        public static readonly Guid Indexes = StdSchemaID.INDEXES;
        public static readonly Guid Column_Privileges = StdSchemaID.COLUMN_PRIVILEGES;
        public static readonly Guid Table_Privileges = StdSchemaID.TABLE_PRIVILEGES;
        public static readonly Guid Usage_Privileges = StdSchemaID.USAGE_PRIVILEGES;
        public static readonly Guid Procedures = StdSchemaID.PROCEDURES;
        public static readonly Guid Schemata = StdSchemaID.SCHEMATA;
        public static readonly Guid Sql_Languages = StdSchemaID.SQL_LANGUAGES;
        public static readonly Guid Statistics = StdSchemaID.STATISTICS;
        public static readonly Guid Tables = StdSchemaID.TABLES;
        public static readonly Guid Translations = StdSchemaID.TRANSLATIONS;
        public static readonly Guid Provider_Types = StdSchemaID.PROVIDER_TYPES;
        public static readonly Guid Views = StdSchemaID.VIEWS;
        public static readonly Guid View_Column_Usage = StdSchemaID.VIEW_COLUMN_USAGE;
        public static readonly Guid View_Table_Usage = StdSchemaID.VIEW_TABLE_USAGE;
        public static readonly Guid Procedure_Parameters = StdSchemaID.PROCEDURE_PARAMETERS;
        public static readonly Guid Foreign_Keys = StdSchemaID.FOREIGN_KEYS;
        public static readonly Guid Primary_Keys = StdSchemaID.PRIMARY_KEYS;
        public static readonly Guid Procedure_Columns = StdSchemaID.PROCEDURE_COLUMNS;
        public static readonly Guid Tables_Info = StdSchemaID.TABLES_INFO;
        public static readonly Guid Trustee = StdSchemaID.TRUSTEE;
        public static readonly Guid Table_Statistics = StdSchemaID.TABLE_STATISTICS;
        public static readonly Guid Check_Constraints_By_Table = StdSchemaID.CHECK_CONSTRAINTS_BY_TABLE;
        /// <summary>
        /// Unlike the entries above, this one maps to StdSchemaID.IBP_FIELD_DIMENSIONS, whose name
        /// does not follow the pattern of the public field.
        /// </summary>
        public static readonly Guid IBProvider_Field_Dimensions = StdSchemaID.IBP_FIELD_DIMENSIONS;
    }
}
