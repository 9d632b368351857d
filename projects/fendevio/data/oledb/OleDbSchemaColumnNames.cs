/*
 * Republishes string values held in Schema_OleDb__Names under a second set of names: every nested
 * static class here copies the members of the matching Schema_OleDb__Names group's inner Columns
 * class into public static readonly string fields with the same names. No method runs and no state
 * is shared between groups. Each nested class is its own type, so its fields are set by its own
 * static initializer at or before the first read of one of them, apart from the other groups.
 * Because the fields are readonly rather than const, callers read the values at run time instead
 * of having them built in at compile time, and the fields cannot be used as case labels, attribute
 * arguments or optional-parameter defaults. If reading a source member throws during that
 * initialization, the runtime raises TypeInitializationException, and that nested class stays
 * unusable afterwards.
 */
using fendevio.data.oledb.core.schema.oledb;

namespace fendevio.data.oledb
{
    /// <summary>
    /// Holds no fields of its own, only nested groups. One nested class here is named Columns, so
    /// inside this outer class the bare name Columns binds to it. For that reason every source
    /// reference starts from Schema_OleDb__Names and reaches the inner Columns class by member
    /// access; a new entry written with a shorter path would bind to the wrong type or fail to
    /// compile. Nested class names are the source group names with the case changed, for example
    /// Check_Constraints_By_Table reads from CHECK_CONSTRAINTS_BY_TABLE.
    /// </summary>
    public static class OleDbSchemaColumnNames
    {
        // ── SCHEMA_GUIDS ──────────────────────────────────────────────────────
        public static class SchemaGuids
        {
            /// <summary>
            /// This group and the two after it keep the mixed-case spelling of their source groups
            /// and members (SchemaGuids, DbInfoKeywords, DbInfoLiterals, Schema, Keyword), while
            /// the groups below use upper-case field names, so callers cannot assume one naming
            /// style across the class.
            /// </summary>
            public static readonly string Schema              = Schema_OleDb__Names.SchemaGuids.Columns.Schema;
            public static readonly string RestrictionSupport  = Schema_OleDb__Names.SchemaGuids.Columns.RestrictionSupport;
        }

        // ── DBINFOKEYWORDS ────────────────────────────────────────────────────
        public static class DbInfoKeywords
        {
            /// <summary>
            /// The only field in its group; a new one would follow the same pattern and read the
            /// same-named member of Schema_OleDb__Names.DbInfoKeywords.Columns.
            /// </summary>
            public static readonly string Keyword = Schema_OleDb__Names.DbInfoKeywords.Columns.Keyword;
        }

        // ── DBINFOLITERALS ────────────────────────────────────────────────────
        public static class DbInfoLiterals
        {
            /// <summary>
            /// LiteralName, LiteralValue and Literal are three separate fields read from three
            /// separate source members, so one cannot stand in for another even though the names
            /// are close. The six fields here do not depend on each other, so the textual order in
            /// which they initialize has no effect.
            /// </summary>
            public static readonly string LiteralName           = Schema_OleDb__Names.DbInfoLiterals.Columns.LiteralName;
            public static readonly string LiteralValue          = Schema_OleDb__Names.DbInfoLiterals.Columns.LiteralValue;
            public static readonly string InvalidChars          = Schema_OleDb__Names.DbInfoLiterals.Columns.InvalidChars;
            public static readonly string InvalidStartingChars  = Schema_OleDb__Names.DbInfoLiterals.Columns.InvalidStartingChars;
            public static readonly string Literal               = Schema_OleDb__Names.DbInfoLiterals.Columns.Literal;
            /// <summary>
            /// Spelled Maxlen exactly as the source member is; callers must use this spelling,
            /// since no differently cased alias is defined here.
            /// </summary>
            public static readonly string Maxlen                = Schema_OleDb__Names.DbInfoLiterals.Columns.Maxlen;
        }

        // ── ASSERTIONS ────────────────────────────────────────────────────────
        public static class Assertions
        {
            /// <summary>
            /// Six fields: the CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME triple plus
            /// IS_DEFERRABLE, INITIALLY_DEFERRED and DESCRIPTION. Table_Constraints repeats all six
            /// names and adds a TABLE_ triple and CONSTRAINT_TYPE, but its fields read from
            /// TABLE_CONSTRAINTS, so the two groups are not interchangeable even where a name
            /// matches.
            /// </summary>
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.ASSERTIONS.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.ASSERTIONS.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.ASSERTIONS.Columns.CONSTRAINT_NAME;
            public static readonly string IS_DEFERRABLE       = Schema_OleDb__Names.ASSERTIONS.Columns.IS_DEFERRABLE;
            public static readonly string INITIALLY_DEFERRED  = Schema_OleDb__Names.ASSERTIONS.Columns.INITIALLY_DEFERRED;
            /// <summary>
            /// DESCRIPTION also occurs in Catalogs, Check_Constraints, Check_Constraints_By_Table,
            /// Columns, Procedure_Columns, Procedure_Parameters, Procedures,
            /// Referential_Constraints, Table_Constraints, Tables_Info, Tables and Views. Each
            /// occurrence is a distinct field taken from its own source group, so code that handles
            /// several groups should qualify the name with the group, as in Assertions.DESCRIPTION.
            /// </summary>
            public static readonly string DESCRIPTION         = Schema_OleDb__Names.ASSERTIONS.Columns.DESCRIPTION;
        }

        // ── CATALOGS ──────────────────────────────────────────────────────────
        public static class Catalogs
        {
            /// <summary>
            /// Two fields only. CATALOG_NAME here and CATALOG_NAME in Schemata read from different
            /// source groups, CATALOGS and SCHEMATA.
            /// </summary>
            public static readonly string CATALOG_NAME = Schema_OleDb__Names.CATALOGS.Columns.CATALOG_NAME;
            public static readonly string DESCRIPTION  = Schema_OleDb__Names.CATALOGS.Columns.DESCRIPTION;
        }

        // ── CHARACTER_SETS ────────────────────────────────────────────────────
        public static class Character_Sets
        {
            /// <summary>
            /// Two triples shape this group, CHARACTER_SET_ and DEFAULT_COLLATE_, each with
            /// _CATALOG, _SCHEMA and _NAME, and FORM_OF_USE and NUMBER_OF_CHARACTERS sit between
            /// them. Collations and Columns also define a CHARACTER_SET_ triple, as separate fields
            /// read from their own sources.
            /// </summary>
            public static readonly string CHARACTER_SET_CATALOG        = Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_CATALOG;
            public static readonly string CHARACTER_SET_SCHEMA         = Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_SCHEMA;
            public static readonly string CHARACTER_SET_NAME           = Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_NAME;
            public static readonly string FORM_OF_USE                  = Schema_OleDb__Names.CHARACTER_SETS.Columns.FORM_OF_USE;
            public static readonly string NUMBER_OF_CHARACTERS         = Schema_OleDb__Names.CHARACTER_SETS.Columns.NUMBER_OF_CHARACTERS;
            public static readonly string DEFAULT_COLLATE_CATALOG      = Schema_OleDb__Names.CHARACTER_SETS.Columns.DEFAULT_COLLATE_CATALOG;
            public static readonly string DEFAULT_COLLATE_SCHEMA       = Schema_OleDb__Names.CHARACTER_SETS.Columns.DEFAULT_COLLATE_SCHEMA;
            public static readonly string DEFAULT_COLLATE_NAME         = Schema_OleDb__Names.CHARACTER_SETS.Columns.DEFAULT_COLLATE_NAME;
        }

        // ── CHECK_CONSTRAINTS ─────────────────────────────────────────────────
        public static class Check_Constraints
        {
            /// <summary>
            /// Five fields. Check_Constraints_By_Table carries the same five names after a TABLE_
            /// triple, so code moved between the two groups needs only the class name changed, but
            /// the values come from separate source groups and nothing here makes them equal.
            /// </summary>
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.CHECK_CONSTRAINTS.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.CHECK_CONSTRAINTS.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.CHECK_CONSTRAINTS.Columns.CONSTRAINT_NAME;
            public static readonly string CHECK_CLAUSE        = Schema_OleDb__Names.CHECK_CONSTRAINTS.Columns.CHECK_CLAUSE;
            public static readonly string DESCRIPTION         = Schema_OleDb__Names.CHECK_CONSTRAINTS.Columns.DESCRIPTION;
        }

        // ── CHECK_CONSTRAINTS_BY_TABLE ────────────────────────────────────────
        public static class Check_Constraints_By_Table
        {
            /// <summary>
            /// The three TABLE_ fields are the only names this group adds over Check_Constraints;
            /// the other five here still read from CHECK_CONSTRAINTS_BY_TABLE, not from
            /// CHECK_CONSTRAINTS.
            /// </summary>
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.TABLE_NAME;
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.CONSTRAINT_NAME;
            public static readonly string CHECK_CLAUSE        = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.CHECK_CLAUSE;
            public static readonly string DESCRIPTION         = Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Columns.DESCRIPTION;
        }

        // ── COLLATIONS ────────────────────────────────────────────────────────
        public static class Collations
        {
            /// <summary>
            /// Seven fields: a COLLATION_ triple, a CHARACTER_SET_ triple and PAD_ATTRIBUTE.
            /// Columns also has COLLATION_ and CHARACTER_SET_ triples, read from COLUMNS instead.
            /// </summary>
            public static readonly string COLLATION_CATALOG       = Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_CATALOG;
            public static readonly string COLLATION_SCHEMA        = Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_SCHEMA;
            public static readonly string COLLATION_NAME          = Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_NAME;
            public static readonly string CHARACTER_SET_CATALOG   = Schema_OleDb__Names.COLLATIONS.Columns.CHARACTER_SET_CATALOG;
            public static readonly string CHARACTER_SET_SCHEMA    = Schema_OleDb__Names.COLLATIONS.Columns.CHARACTER_SET_SCHEMA;
            public static readonly string CHARACTER_SET_NAME      = Schema_OleDb__Names.COLLATIONS.Columns.CHARACTER_SET_NAME;
            public static readonly string PAD_ATTRIBUTE           = Schema_OleDb__Names.COLLATIONS.Columns.PAD_ATTRIBUTE;
        }

        // ── COLUMN_DOMAIN_USAGE ───────────────────────────────────────────────
        public static class Column_Domain_Usage
        {
            /// <summary>
            /// A DOMAIN_ triple, a TABLE_ triple and the COLUMN_NAME, COLUMN_GUID, COLUMN_PROPID
            /// trio. That trio recurs in Column_Privileges, Columns, Constraint_Column_Usage,
            /// Indexes, Key_Column_Usage, Primary_Keys, Procedure_Columns, Table_Statistics and
            /// View_Column_Usage, while Foreign_Keys carries it twice with PK_ and FK_ prefixes.
            /// </summary>
            public static readonly string DOMAIN_CATALOG  = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.DOMAIN_CATALOG;
            public static readonly string DOMAIN_SCHEMA   = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.DOMAIN_SCHEMA;
            public static readonly string DOMAIN_NAME     = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.DOMAIN_NAME;
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME     = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID     = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID   = Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Columns.COLUMN_PROPID;
        }

        // ── COLUMN_PRIVILEGES ─────────────────────────────────────────────────
        public static class Column_Privileges
        {
            /// <summary>
            /// The ten fields are exactly the seven names of Table_Privileges plus the COLUMN_
            /// trio. GRANTOR, GRANTEE, PRIVILEGE_TYPE and IS_GRANTABLE also appear in
            /// Usage_Privileges, and each of the three groups reads them from its own source.
            /// </summary>
            public static readonly string GRANTOR         = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.GRANTOR;
            public static readonly string GRANTEE         = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.GRANTEE;
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME     = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID     = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID   = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.COLUMN_PROPID;
            public static readonly string PRIVILEGE_TYPE  = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.PRIVILEGE_TYPE;
            public static readonly string IS_GRANTABLE    = Schema_OleDb__Names.COLUMN_PRIVILEGES.Columns.IS_GRANTABLE;
        }

        // ── COLUMNS ───────────────────────────────────────────────────────────
        public static class Columns
        {
            /// <summary>
            /// With 28 fields this is the largest group: a TABLE_ triple, the COLUMN_ trio,
            /// ORDINAL_POSITION, default, flag, type and size fields, then CHARACTER_SET_,
            /// COLLATION_ and DOMAIN_ triples before DESCRIPTION. In these initializers, the final
            /// Columns in Schema_OleDb__Names.COLUMNS.Columns is the source's inner class reached
            /// by member access, not this class.
            /// </summary>
            public static readonly string TABLE_CATALOG             = Schema_OleDb__Names.COLUMNS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA              = Schema_OleDb__Names.COLUMNS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME                = Schema_OleDb__Names.COLUMNS.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME               = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID               = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID             = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_PROPID;
            /// <summary>
            /// Named ORDINAL_POSITION here and in Indexes, Key_Column_Usage, Procedure_Columns,
            /// Procedure_Parameters and Table_Statistics, but ORDINAL in Foreign_Keys and
            /// Primary_Keys. Code that reads positions from several groups must use the name each
            /// group defines.
            /// </summary>
            public static readonly string ORDINAL_POSITION          = Schema_OleDb__Names.COLUMNS.Columns.ORDINAL_POSITION;
            /// <summary>
            /// COLUMN_HASDEFAULT and COLUMN_DEFAULT are two distinct fields; Procedure_Parameters
            /// has the parallel pair PARAMETER_HASDEFAULT and PARAMETER_DEFAULT.
            /// </summary>
            public static readonly string COLUMN_HASDEFAULT         = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_HASDEFAULT;
            public static readonly string COLUMN_DEFAULT            = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_DEFAULT;
            public static readonly string COLUMN_FLAGS              = Schema_OleDb__Names.COLUMNS.Columns.COLUMN_FLAGS;
            /// <summary>
            /// IS_NULLABLE also exists in Procedure_Columns, Procedure_Parameters and
            /// Provider_Types, each read from its own source group.
            /// </summary>
            public static readonly string IS_NULLABLE               = Schema_OleDb__Names.COLUMNS.Columns.IS_NULLABLE;
            /// <summary>
            /// DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, CHARACTER_OCTET_LENGTH, NUMERIC_PRECISION and
            /// NUMERIC_SCALE also exist in Procedure_Columns and Procedure_Parameters, and
            /// DATA_TYPE also in Provider_Types; DATETIME_PRECISION exists only in this group.
            /// </summary>
            public static readonly string DATA_TYPE                 = Schema_OleDb__Names.COLUMNS.Columns.DATA_TYPE;
            /// <summary>
            /// TYPE_GUID appears here and in Procedure_Columns but not in Procedure_Parameters.
            /// </summary>
            public static readonly string TYPE_GUID                 = Schema_OleDb__Names.COLUMNS.Columns.TYPE_GUID;
            public static readonly string CHARACTER_MAXIMUM_LENGTH  = Schema_OleDb__Names.COLUMNS.Columns.CHARACTER_MAXIMUM_LENGTH;
            public static readonly string CHARACTER_OCTET_LENGTH    = Schema_OleDb__Names.COLUMNS.Columns.CHARACTER_OCTET_LENGTH;
            public static readonly string NUMERIC_PRECISION         = Schema_OleDb__Names.COLUMNS.Columns.NUMERIC_PRECISION;
            public static readonly string NUMERIC_SCALE             = Schema_OleDb__Names.COLUMNS.Columns.NUMERIC_SCALE;
            public static readonly string DATETIME_PRECISION        = Schema_OleDb__Names.COLUMNS.Columns.DATETIME_PRECISION;
            public static readonly string CHARACTER_SET_CATALOG     = Schema_OleDb__Names.COLUMNS.Columns.CHARACTER_SET_CATALOG;
            public static readonly string CHARACTER_SET_SCHEMA      = Schema_OleDb__Names.COLUMNS.Columns.CHARACTER_SET_SCHEMA;
            public static readonly string CHARACTER_SET_NAME        = Schema_OleDb__Names.COLUMNS.Columns.CHARACTER_SET_NAME;
            public static readonly string COLLATION_CATALOG         = Schema_OleDb__Names.COLUMNS.Columns.COLLATION_CATALOG;
            public static readonly string COLLATION_SCHEMA          = Schema_OleDb__Names.COLUMNS.Columns.COLLATION_SCHEMA;
            public static readonly string COLLATION_NAME            = Schema_OleDb__Names.COLUMNS.Columns.COLLATION_NAME;
            /// <summary>
            /// The DOMAIN_ triple also appears in Column_Domain_Usage, as fields read from
            /// COLUMN_DOMAIN_USAGE.
            /// </summary>
            public static readonly string DOMAIN_CATALOG            = Schema_OleDb__Names.COLUMNS.Columns.DOMAIN_CATALOG;
            public static readonly string DOMAIN_SCHEMA             = Schema_OleDb__Names.COLUMNS.Columns.DOMAIN_SCHEMA;
            public static readonly string DOMAIN_NAME               = Schema_OleDb__Names.COLUMNS.Columns.DOMAIN_NAME;
            public static readonly string DESCRIPTION               = Schema_OleDb__Names.COLUMNS.Columns.DESCRIPTION;
        }

        // ── CONSTRAINT_COLUMN_USAGE ───────────────────────────────────────────
        public static class Constraint_Column_Usage
        {
            /// <summary>
            /// The six Constraint_Table_Usage names plus the COLUMN_ trio. Here the TABLE_ triple
            /// comes first while Key_Column_Usage declares its CONSTRAINT_ triple first;
            /// declaration order decides only the order of initialization, not how a field is found
            /// by name.
            /// </summary>
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME         = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID         = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID       = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.COLUMN_PROPID;
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Columns.CONSTRAINT_NAME;
        }

        // ── CONSTRAINT_TABLE_USAGE ────────────────────────────────────────────
        public static class Constraint_Table_Usage
        {
            /// <summary>
            /// Six fields in two triples, TABLE_ then CONSTRAINT_; the same six names open
            /// Constraint_Column_Usage.
            /// </summary>
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.TABLE_NAME;
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Columns.CONSTRAINT_NAME;
        }

        // ── FOREIGN_KEYS ──────────────────────────────────────────────────────
        public static class Foreign_Keys
        {
            /// <summary>
            /// Eighteen fields in two mirrored blocks of six, PK_ then FK_, each a TABLE_ triple
            /// and a COLUMN_ trio, followed by six further fields. Every field is a string, so
            /// swapping a PK_ field for its FK_ twin still compiles, and the mix-up shows only in
            /// the values read.
            /// </summary>
            public static readonly string PK_TABLE_CATALOG    = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_CATALOG;
            public static readonly string PK_TABLE_SCHEMA     = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_SCHEMA;
            public static readonly string PK_TABLE_NAME       = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_NAME;
            public static readonly string PK_COLUMN_NAME      = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_COLUMN_NAME;
            public static readonly string PK_COLUMN_GUID      = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_COLUMN_GUID;
            public static readonly string PK_COLUMN_PROPID    = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_COLUMN_PROPID;
            public static readonly string FK_TABLE_CATALOG    = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_CATALOG;
            public static readonly string FK_TABLE_SCHEMA     = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_SCHEMA;
            public static readonly string FK_TABLE_NAME       = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_NAME;
            public static readonly string FK_COLUMN_NAME      = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_COLUMN_NAME;
            public static readonly string FK_COLUMN_GUID      = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_COLUMN_GUID;
            public static readonly string FK_COLUMN_PROPID    = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_COLUMN_PROPID;
            /// <summary>
            /// ORDINAL rather than ORDINAL_POSITION, as in Primary_Keys.
            /// </summary>
            public static readonly string ORDINAL             = Schema_OleDb__Names.FOREIGN_KEYS.Columns.ORDINAL;
            /// <summary>
            /// UPDATE_RULE and DELETE_RULE also appear in Referential_Constraints as separate
            /// fields read from REFERENTIAL_CONSTRAINTS.
            /// </summary>
            public static readonly string UPDATE_RULE         = Schema_OleDb__Names.FOREIGN_KEYS.Columns.UPDATE_RULE;
            public static readonly string DELETE_RULE         = Schema_OleDb__Names.FOREIGN_KEYS.Columns.DELETE_RULE;
            /// <summary>
            /// PK_NAME also appears in Primary_Keys, read from PRIMARY_KEYS there; FK_NAME appears
            /// only in this group.
            /// </summary>
            public static readonly string PK_NAME             = Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_NAME;
            public static readonly string FK_NAME             = Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_NAME;
            /// <summary>
            /// DEFERRABILITY is a single field here, while Assertions and Table_Constraints use the
            /// pair IS_DEFERRABLE and INITIALLY_DEFERRED.
            /// </summary>
            public static readonly string DEFERRABILITY       = Schema_OleDb__Names.FOREIGN_KEYS.Columns.DEFERRABILITY;
        }

        // ── INDEXES ───────────────────────────────────────────────────────────
        public static class Indexes
        {
            /// <summary>
            /// Twenty-five fields: a TABLE_ triple, an INDEX_ triple, ten fields from PRIMARY_KEY
            /// to NULL_COLLATION, then ORDINAL_POSITION, the COLUMN_ trio, COLLATION and the four
            /// fields from CARDINALITY to INTEGRATED.
            /// </summary>
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.INDEXES.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.INDEXES.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.INDEXES.Columns.TABLE_NAME;
            public static readonly string INDEX_CATALOG       = Schema_OleDb__Names.INDEXES.Columns.INDEX_CATALOG;
            public static readonly string INDEX_SCHEMA        = Schema_OleDb__Names.INDEXES.Columns.INDEX_SCHEMA;
            public static readonly string INDEX_NAME          = Schema_OleDb__Names.INDEXES.Columns.INDEX_NAME;
            public static readonly string PRIMARY_KEY         = Schema_OleDb__Names.INDEXES.Columns.PRIMARY_KEY;
            public static readonly string UNIQUE              = Schema_OleDb__Names.INDEXES.Columns.UNIQUE;
            public static readonly string CLUSTERED           = Schema_OleDb__Names.INDEXES.Columns.CLUSTERED;
            /// <summary>
            /// No other group defines a field named bare TYPE; the others use prefixed forms such
            /// as TABLE_TYPE or CONSTRAINT_TYPE.
            /// </summary>
            public static readonly string TYPE                = Schema_OleDb__Names.INDEXES.Columns.TYPE;
            public static readonly string FILL_FACTOR         = Schema_OleDb__Names.INDEXES.Columns.FILL_FACTOR;
            public static readonly string INITIAL_SIZE        = Schema_OleDb__Names.INDEXES.Columns.INITIAL_SIZE;
            public static readonly string NULLS               = Schema_OleDb__Names.INDEXES.Columns.NULLS;
            public static readonly string SORT_BOOKMARKS      = Schema_OleDb__Names.INDEXES.Columns.SORT_BOOKMARKS;
            public static readonly string AUTO_UPDATE         = Schema_OleDb__Names.INDEXES.Columns.AUTO_UPDATE;
            public static readonly string NULL_COLLATION      = Schema_OleDb__Names.INDEXES.Columns.NULL_COLLATION;
            public static readonly string ORDINAL_POSITION    = Schema_OleDb__Names.INDEXES.Columns.ORDINAL_POSITION;
            public static readonly string COLUMN_NAME         = Schema_OleDb__Names.INDEXES.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID         = Schema_OleDb__Names.INDEXES.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID       = Schema_OleDb__Names.INDEXES.Columns.COLUMN_PROPID;
            /// <summary>
            /// COLLATION here is a single field, unlike the COLLATION_CATALOG, COLLATION_SCHEMA,
            /// COLLATION_NAME triple in Columns and Collations.
            /// </summary>
            public static readonly string COLLATION           = Schema_OleDb__Names.INDEXES.Columns.COLLATION;
            /// <summary>
            /// CARDINALITY also appears in Statistics and Tables_Info. Table_Statistics has
            /// COLUMN_CARDINALITY, TUPLE_CARDINALITY and TABLE_CARDINALITY instead and no plain
            /// CARDINALITY.
            /// </summary>
            public static readonly string CARDINALITY         = Schema_OleDb__Names.INDEXES.Columns.CARDINALITY;
            public static readonly string PAGES               = Schema_OleDb__Names.INDEXES.Columns.PAGES;
            public static readonly string FILTER_CONDITION    = Schema_OleDb__Names.INDEXES.Columns.FILTER_CONDITION;
            public static readonly string INTEGRATED          = Schema_OleDb__Names.INDEXES.Columns.INTEGRATED;
        }

        // ── KEY_COLUMN_USAGE ──────────────────────────────────────────────────
        public static class Key_Column_Usage
        {
            /// <summary>
            /// Ten fields: a CONSTRAINT_ triple, a TABLE_ triple, the COLUMN_ trio and
            /// ORDINAL_POSITION.
            /// </summary>
            public static readonly string CONSTRAINT_CATALOG  = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA   = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME     = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.CONSTRAINT_NAME;
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME         = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID         = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID       = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.COLUMN_PROPID;
            public static readonly string ORDINAL_POSITION    = Schema_OleDb__Names.KEY_COLUMN_USAGE.Columns.ORDINAL_POSITION;
        }

        // ── PRIMARY_KEYS ──────────────────────────────────────────────────────
        public static class Primary_Keys
        {
            /// <summary>
            /// Eight fields: a TABLE_ triple, the COLUMN_ trio, ORDINAL and PK_NAME. ORDINAL and
            /// PK_NAME share their names with Foreign_Keys fields but read from PRIMARY_KEYS.
            /// </summary>
            public static readonly string TABLE_CATALOG       = Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA        = Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME          = Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME         = Schema_OleDb__Names.PRIMARY_KEYS.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID         = Schema_OleDb__Names.PRIMARY_KEYS.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID       = Schema_OleDb__Names.PRIMARY_KEYS.Columns.COLUMN_PROPID;
            public static readonly string ORDINAL             = Schema_OleDb__Names.PRIMARY_KEYS.Columns.ORDINAL;
            public static readonly string PK_NAME             = Schema_OleDb__Names.PRIMARY_KEYS.Columns.PK_NAME;
        }

        // ── PROCEDURE_COLUMNS ─────────────────────────────────────────────────
        public static class Procedure_Columns
        {
            /// <summary>
            /// Sixteen fields. Compared with Procedure_Parameters, this group has the COLUMN_ trio,
            /// ROWSET_NUMBER and TYPE_GUID, and it lacks the PARAMETER_ fields, TYPE_NAME and
            /// LOCAL_TYPE_NAME. The PROCEDURE_ triple opens this group, Procedure_Parameters and
            /// Procedures.
            /// </summary>
            public static readonly string PROCEDURE_CATALOG        = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_CATALOG;
            public static readonly string PROCEDURE_SCHEMA         = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_SCHEMA;
            public static readonly string PROCEDURE_NAME           = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_NAME;
            public static readonly string COLUMN_NAME              = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID              = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID            = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.COLUMN_PROPID;
            /// <summary>
            /// ROWSET_NUMBER appears in no other group.
            /// </summary>
            public static readonly string ROWSET_NUMBER            = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.ROWSET_NUMBER;
            public static readonly string ORDINAL_POSITION         = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.ORDINAL_POSITION;
            public static readonly string IS_NULLABLE              = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.IS_NULLABLE;
            public static readonly string DATA_TYPE                = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.DATA_TYPE;
            public static readonly string TYPE_GUID                = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.TYPE_GUID;
            public static readonly string CHARACTER_MAXIMUM_LENGTH = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.CHARACTER_MAXIMUM_LENGTH;
            public static readonly string CHARACTER_OCTET_LENGTH   = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.CHARACTER_OCTET_LENGTH;
            public static readonly string NUMERIC_PRECISION        = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.NUMERIC_PRECISION;
            public static readonly string NUMERIC_SCALE            = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.NUMERIC_SCALE;
            public static readonly string DESCRIPTION              = Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.DESCRIPTION;
        }

        // ── PROCEDURE_PARAMETERS ──────────────────────────────────────────────
        public static class Procedure_Parameters
        {
            /// <summary>
            /// Seventeen fields. TYPE_NAME and LOCAL_TYPE_NAME also exist in Provider_Types, where
            /// they read from PROVIDER_TYPES.
            /// </summary>
            public static readonly string PROCEDURE_CATALOG        = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_CATALOG;
            public static readonly string PROCEDURE_SCHEMA         = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_SCHEMA;
            public static readonly string PROCEDURE_NAME           = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_NAME;
            public static readonly string PARAMETER_NAME           = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PARAMETER_NAME;
            public static readonly string ORDINAL_POSITION         = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.ORDINAL_POSITION;
            public static readonly string PARAMETER_TYPE           = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PARAMETER_TYPE;
            public static readonly string PARAMETER_HASDEFAULT     = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PARAMETER_HASDEFAULT;
            public static readonly string PARAMETER_DEFAULT        = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PARAMETER_DEFAULT;
            public static readonly string IS_NULLABLE              = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.IS_NULLABLE;
            public static readonly string DATA_TYPE                = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.DATA_TYPE;
            public static readonly string CHARACTER_MAXIMUM_LENGTH = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.CHARACTER_MAXIMUM_LENGTH;
            public static readonly string CHARACTER_OCTET_LENGTH   = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.CHARACTER_OCTET_LENGTH;
            public static readonly string NUMERIC_PRECISION        = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.NUMERIC_PRECISION;
            public static readonly string NUMERIC_SCALE            = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.NUMERIC_SCALE;
            public static readonly string DESCRIPTION              = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.DESCRIPTION;
            public static readonly string TYPE_NAME                = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.TYPE_NAME;
            public static readonly string LOCAL_TYPE_NAME          = Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.LOCAL_TYPE_NAME;
        }

        // ── PROCEDURES ────────────────────────────────────────────────────────
        public static class Procedures
        {
            /// <summary>
            /// Eight fields. DATE_CREATED and DATE_MODIFIED here, in Tables and in Views are three
            /// separate pairs, each read from its own source group.
            /// </summary>
            public static readonly string PROCEDURE_CATALOG    = Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_CATALOG;
            public static readonly string PROCEDURE_SCHEMA     = Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_SCHEMA;
            public static readonly string PROCEDURE_NAME       = Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_NAME;
            public static readonly string PROCEDURE_TYPE       = Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_TYPE;
            public static readonly string PROCEDURE_DEFINITION = Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_DEFINITION;
            public static readonly string DESCRIPTION          = Schema_OleDb__Names.PROCEDURES.Columns.DESCRIPTION;
            public static readonly string DATE_CREATED         = Schema_OleDb__Names.PROCEDURES.Columns.DATE_CREATED;
            public static readonly string DATE_MODIFIED        = Schema_OleDb__Names.PROCEDURES.Columns.DATE_MODIFIED;
        }

        // ── PROVIDER_TYPES ────────────────────────────────────────────────────
        public static class Provider_Types
        {
            /// <summary>
            /// Twenty-one fields with no _CATALOG or _SCHEMA field. Several of its names recur
            /// elsewhere (TYPE_NAME, DATA_TYPE, IS_NULLABLE, LOCAL_TYPE_NAME), and here each one
            /// reads from PROVIDER_TYPES.
            /// </summary>
            public static readonly string TYPE_NAME          = Schema_OleDb__Names.PROVIDER_TYPES.Columns.TYPE_NAME;
            public static readonly string DATA_TYPE          = Schema_OleDb__Names.PROVIDER_TYPES.Columns.DATA_TYPE;
            public static readonly string COLUMN_SIZE        = Schema_OleDb__Names.PROVIDER_TYPES.Columns.COLUMN_SIZE;
            public static readonly string LITERAL_PREFIX     = Schema_OleDb__Names.PROVIDER_TYPES.Columns.LITERAL_PREFIX;
            public static readonly string LITERAL_SUFFIX     = Schema_OleDb__Names.PROVIDER_TYPES.Columns.LITERAL_SUFFIX;
            public static readonly string CREATE_PARAMS      = Schema_OleDb__Names.PROVIDER_TYPES.Columns.CREATE_PARAMS;
            public static readonly string IS_NULLABLE        = Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_NULLABLE;
            public static readonly string CASE_SENSITIVE     = Schema_OleDb__Names.PROVIDER_TYPES.Columns.CASE_SENSITIVE;
            public static readonly string SEARCHABLE         = Schema_OleDb__Names.PROVIDER_TYPES.Columns.SEARCHABLE;
            public static readonly string UNSIGNED_ATTRIBUTE = Schema_OleDb__Names.PROVIDER_TYPES.Columns.UNSIGNED_ATTRIBUTE;
            public static readonly string FIXED_PREC_SCALE   = Schema_OleDb__Names.PROVIDER_TYPES.Columns.FIXED_PREC_SCALE;
            public static readonly string AUTO_UNIQUE_VALUE  = Schema_OleDb__Names.PROVIDER_TYPES.Columns.AUTO_UNIQUE_VALUE;
            public static readonly string LOCAL_TYPE_NAME    = Schema_OleDb__Names.PROVIDER_TYPES.Columns.LOCAL_TYPE_NAME;
            public static readonly string MINIMUM_SCALE      = Schema_OleDb__Names.PROVIDER_TYPES.Columns.MINIMUM_SCALE;
            public static readonly string MAXIMUM_SCALE      = Schema_OleDb__Names.PROVIDER_TYPES.Columns.MAXIMUM_SCALE;
            /// <summary>
            /// Named GUID with no prefix; inside this class the bare identifier GUID means this
            /// field, while System.Guid differs in case and is not affected.
            /// </summary>
            public static readonly string GUID               = Schema_OleDb__Names.PROVIDER_TYPES.Columns.GUID;
            public static readonly string TYPELIB            = Schema_OleDb__Names.PROVIDER_TYPES.Columns.TYPELIB;
            public static readonly string VERSION            = Schema_OleDb__Names.PROVIDER_TYPES.Columns.VERSION;
            public static readonly string IS_LONG            = Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_LONG;
            public static readonly string BEST_MATCH         = Schema_OleDb__Names.PROVIDER_TYPES.Columns.BEST_MATCH;
            public static readonly string IS_FIXEDLENGTH     = Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_FIXEDLENGTH;
        }

        // ── REFERENTIAL_CONSTRAINTS ───────────────────────────────────────────
        public static class Referential_Constraints
        {
            /// <summary>
            /// Ten fields: a CONSTRAINT_ triple, a UNIQUE_CONSTRAINT_ triple, MATCH_OPTION,
            /// UPDATE_RULE, DELETE_RULE and DESCRIPTION.
            /// </summary>
            public static readonly string CONSTRAINT_CATALOG               = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA                = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME                  = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.CONSTRAINT_NAME;
            public static readonly string UNIQUE_CONSTRAINT_CATALOG        = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.UNIQUE_CONSTRAINT_CATALOG;
            public static readonly string UNIQUE_CONSTRAINT_SCHEMA         = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.UNIQUE_CONSTRAINT_SCHEMA;
            public static readonly string UNIQUE_CONSTRAINT_NAME           = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.UNIQUE_CONSTRAINT_NAME;
            public static readonly string MATCH_OPTION                     = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.MATCH_OPTION;
            public static readonly string UPDATE_RULE                      = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.UPDATE_RULE;
            public static readonly string DELETE_RULE                      = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.DELETE_RULE;
            public static readonly string DESCRIPTION                      = Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Columns.DESCRIPTION;
        }

        // ── SCHEMATA ──────────────────────────────────────────────────────────
        public static class Schemata
        {
            /// <summary>
            /// Six fields: CATALOG_NAME, SCHEMA_NAME, SCHEMA_OWNER and a DEFAULT_CHARACTER_SET_
            /// triple.
            /// </summary>
            public static readonly string CATALOG_NAME                = Schema_OleDb__Names.SCHEMATA.Columns.CATALOG_NAME;
            public static readonly string SCHEMA_NAME                 = Schema_OleDb__Names.SCHEMATA.Columns.SCHEMA_NAME;
            public static readonly string SCHEMA_OWNER                = Schema_OleDb__Names.SCHEMATA.Columns.SCHEMA_OWNER;
            public static readonly string DEFAULT_CHARACTER_SET_CATALOG = Schema_OleDb__Names.SCHEMATA.Columns.DEFAULT_CHARACTER_SET_CATALOG;
            public static readonly string DEFAULT_CHARACTER_SET_SCHEMA  = Schema_OleDb__Names.SCHEMATA.Columns.DEFAULT_CHARACTER_SET_SCHEMA;
            public static readonly string DEFAULT_CHARACTER_SET_NAME    = Schema_OleDb__Names.SCHEMATA.Columns.DEFAULT_CHARACTER_SET_NAME;
        }

        // ── SQL_LANGUAGES ─────────────────────────────────────────────────────
        public static class Sql_Languages
        {
            /// <summary>
            /// Seven fields, all prefixed SQL_LANGUAGE_, with no _CATALOG, _SCHEMA, _NAME triple;
            /// the class name differs from its SQL_LANGUAGES source only in case.
            /// </summary>
            public static readonly string SQL_LANGUAGE_SOURCE            = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_SOURCE;
            public static readonly string SQL_LANGUAGE_YEAR              = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_YEAR;
            public static readonly string SQL_LANGUAGE_CONFORMANCE       = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_CONFORMANCE;
            public static readonly string SQL_LANGUAGE_INTEGRITY         = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_INTEGRITY;
            public static readonly string SQL_LANGUAGE_IMPLEMENTATION    = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_IMPLEMENTATION;
            public static readonly string SQL_LANGUAGE_BINDING_STYLE     = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_BINDING_STYLE;
            public static readonly string SQL_LANGUAGE_PROGRAMMING_LANGUAGE = Schema_OleDb__Names.SQL_LANGUAGES.Columns.SQL_LANGUAGE_PROGRAMMING_LANGUAGE;
        }

        // ── STATISTICS ────────────────────────────────────────────────────────
        public static class Statistics
        {
            /// <summary>
            /// Four fields: a TABLE_ triple and CARDINALITY. Table_Statistics further down is a
            /// separate group with its own source, and only the TABLE_ names overlap with this one.
            /// </summary>
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.STATISTICS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.STATISTICS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.STATISTICS.Columns.TABLE_NAME;
            public static readonly string CARDINALITY     = Schema_OleDb__Names.STATISTICS.Columns.CARDINALITY;
        }

        // ── TABLE_CONSTRAINTS ─────────────────────────────────────────────────
        public static class Table_Constraints
        {
            public static readonly string CONSTRAINT_CATALOG                   = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.CONSTRAINT_CATALOG;
            public static readonly string CONSTRAINT_SCHEMA                    = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.CONSTRAINT_SCHEMA;
            public static readonly string CONSTRAINT_NAME                      = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.CONSTRAINT_NAME;
            public static readonly string TABLE_CATALOG                        = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA                         = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME                           = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.TABLE_NAME;
            /// <summary>
            /// CONSTRAINT_TYPE exists only in this group.
            /// </summary>
            public static readonly string CONSTRAINT_TYPE                      = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.CONSTRAINT_TYPE;
            public static readonly string IS_DEFERRABLE                        = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.IS_DEFERRABLE;
            public static readonly string INITIALLY_DEFERRED                   = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.INITIALLY_DEFERRED;
            public static readonly string DESCRIPTION                          = Schema_OleDb__Names.TABLE_CONSTRAINTS.Columns.DESCRIPTION;
        }

        // ── TABLE_PRIVILEGES ──────────────────────────────────────────────────
        public static class Table_Privileges
        {
            /// <summary>
            /// Seven fields; Column_Privileges repeats these names and adds the COLUMN_ trio.
            /// </summary>
            public static readonly string GRANTOR         = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.GRANTOR;
            public static readonly string GRANTEE         = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.GRANTEE;
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.TABLE_NAME;
            public static readonly string PRIVILEGE_TYPE  = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.PRIVILEGE_TYPE;
            public static readonly string IS_GRANTABLE    = Schema_OleDb__Names.TABLE_PRIVILEGES.Columns.IS_GRANTABLE;
        }

        // ── TABLES_INFO ───────────────────────────────────────────────────────
        public static class Tables_Info
        {
            /// <summary>
            /// Fourteen fields: seven names shared with Tables (TABLE_CATALOG, TABLE_SCHEMA,
            /// TABLE_NAME, TABLE_TYPE, TABLE_GUID, DESCRIPTION, TABLE_PROPID) plus BOOKMARKS, four
            /// BOOKMARK_ fields, TABLE_VERSION and CARDINALITY. It has no DATE_CREATED or
            /// DATE_MODIFIED, which Tables has.
            /// </summary>
            public static readonly string TABLE_CATALOG          = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA           = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME             = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_NAME;
            public static readonly string TABLE_TYPE             = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_TYPE;
            public static readonly string TABLE_GUID             = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_GUID;
            public static readonly string BOOKMARKS              = Schema_OleDb__Names.TABLES_INFO.Columns.BOOKMARKS;
            public static readonly string BOOKMARK_TYPE          = Schema_OleDb__Names.TABLES_INFO.Columns.BOOKMARK_TYPE;
            public static readonly string BOOKMARK_DATATYPE      = Schema_OleDb__Names.TABLES_INFO.Columns.BOOKMARK_DATATYPE;
            public static readonly string BOOKMARK_MAXIMUM_LENGTH = Schema_OleDb__Names.TABLES_INFO.Columns.BOOKMARK_MAXIMUM_LENGTH;
            public static readonly string BOOKMARK_INFORMATION   = Schema_OleDb__Names.TABLES_INFO.Columns.BOOKMARK_INFORMATION;
            public static readonly string TABLE_VERSION          = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_VERSION;
            public static readonly string CARDINALITY            = Schema_OleDb__Names.TABLES_INFO.Columns.CARDINALITY;
            public static readonly string DESCRIPTION            = Schema_OleDb__Names.TABLES_INFO.Columns.DESCRIPTION;
            public static readonly string TABLE_PROPID           = Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_PROPID;
        }

        // ── TABLES ────────────────────────────────────────────────────────────
        public static class Tables
        {
            /// <summary>
            /// Nine fields: the seven shared with Tables_Info plus DATE_CREATED and DATE_MODIFIED.
            /// Its place after Tables_Info in the file has no effect, since each nested class
            /// initializes on its own.
            /// </summary>
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.TABLES.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.TABLES.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.TABLES.Columns.TABLE_NAME;
            public static readonly string TABLE_TYPE      = Schema_OleDb__Names.TABLES.Columns.TABLE_TYPE;
            public static readonly string TABLE_GUID      = Schema_OleDb__Names.TABLES.Columns.TABLE_GUID;
            public static readonly string DESCRIPTION     = Schema_OleDb__Names.TABLES.Columns.DESCRIPTION;
            public static readonly string TABLE_PROPID    = Schema_OleDb__Names.TABLES.Columns.TABLE_PROPID;
            public static readonly string DATE_CREATED    = Schema_OleDb__Names.TABLES.Columns.DATE_CREATED;
            public static readonly string DATE_MODIFIED   = Schema_OleDb__Names.TABLES.Columns.DATE_MODIFIED;
        }

        // ── TABLE_STATISTICS ──────────────────────────────────────────────────
        public static class Table_Statistics
        {
            /// <summary>
            /// Eighteen fields: a TABLE_ triple, a STATISTICS_ triple, STATISTICS_TYPE, the COLUMN_
            /// trio, ORDINAL_POSITION, then seven fields from SAMPLE_PCT to AVG_COLUMN_LENGTH.
            /// </summary>
            public static readonly string TABLE_CATALOG     = Schema_OleDb__Names.TABLE_STATISTICS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA      = Schema_OleDb__Names.TABLE_STATISTICS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME        = Schema_OleDb__Names.TABLE_STATISTICS.Columns.TABLE_NAME;
            public static readonly string STATISTICS_CATALOG = Schema_OleDb__Names.TABLE_STATISTICS.Columns.STATISTICS_CATALOG;
            public static readonly string STATISTICS_SCHEMA  = Schema_OleDb__Names.TABLE_STATISTICS.Columns.STATISTICS_SCHEMA;
            public static readonly string STATISTICS_NAME    = Schema_OleDb__Names.TABLE_STATISTICS.Columns.STATISTICS_NAME;
            public static readonly string STATISTICS_TYPE    = Schema_OleDb__Names.TABLE_STATISTICS.Columns.STATISTICS_TYPE;
            public static readonly string COLUMN_NAME        = Schema_OleDb__Names.TABLE_STATISTICS.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID        = Schema_OleDb__Names.TABLE_STATISTICS.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID      = Schema_OleDb__Names.TABLE_STATISTICS.Columns.COLUMN_PROPID;
            public static readonly string ORDINAL_POSITION   = Schema_OleDb__Names.TABLE_STATISTICS.Columns.ORDINAL_POSITION;
            public static readonly string SAMPLE_PCT         = Schema_OleDb__Names.TABLE_STATISTICS.Columns.SAMPLE_PCT;
            public static readonly string LAST_UPDATE_TIME   = Schema_OleDb__Names.TABLE_STATISTICS.Columns.LAST_UPDATE_TIME;
            public static readonly string NO_OF_RANGES       = Schema_OleDb__Names.TABLE_STATISTICS.Columns.NO_OF_RANGES;
            public static readonly string COLUMN_CARDINALITY = Schema_OleDb__Names.TABLE_STATISTICS.Columns.COLUMN_CARDINALITY;
            public static readonly string TUPLE_CARDINALITY  = Schema_OleDb__Names.TABLE_STATISTICS.Columns.TUPLE_CARDINALITY;
            public static readonly string TABLE_CARDINALITY  = Schema_OleDb__Names.TABLE_STATISTICS.Columns.TABLE_CARDINALITY;
            public static readonly string AVG_COLUMN_LENGTH  = Schema_OleDb__Names.TABLE_STATISTICS.Columns.AVG_COLUMN_LENGTH;
        }

        // ── TRANSLATIONS ──────────────────────────────────────────────────────
        public static class Translations
        {
            /// <summary>
            /// Nine fields in three triples: TRANSLATION_, SOURCE_CHARACTER_SET_ and
            /// TARGET_CHARACTER_SET_. The two character-set triples differ only by prefix, so a
            /// SOURCE_ and TARGET_ swap compiles and shows only in the values read.
            /// </summary>
            public static readonly string TRANSLATION_CATALOG           = Schema_OleDb__Names.TRANSLATIONS.Columns.TRANSLATION_CATALOG;
            public static readonly string TRANSLATION_SCHEMA            = Schema_OleDb__Names.TRANSLATIONS.Columns.TRANSLATION_SCHEMA;
            public static readonly string TRANSLATION_NAME              = Schema_OleDb__Names.TRANSLATIONS.Columns.TRANSLATION_NAME;
            public static readonly string SOURCE_CHARACTER_SET_CATALOG  = Schema_OleDb__Names.TRANSLATIONS.Columns.SOURCE_CHARACTER_SET_CATALOG;
            public static readonly string SOURCE_CHARACTER_SET_SCHEMA   = Schema_OleDb__Names.TRANSLATIONS.Columns.SOURCE_CHARACTER_SET_SCHEMA;
            public static readonly string SOURCE_CHARACTER_SET_NAME     = Schema_OleDb__Names.TRANSLATIONS.Columns.SOURCE_CHARACTER_SET_NAME;
            public static readonly string TARGET_CHARACTER_SET_CATALOG  = Schema_OleDb__Names.TRANSLATIONS.Columns.TARGET_CHARACTER_SET_CATALOG;
            public static readonly string TARGET_CHARACTER_SET_SCHEMA   = Schema_OleDb__Names.TRANSLATIONS.Columns.TARGET_CHARACTER_SET_SCHEMA;
            public static readonly string TARGET_CHARACTER_SET_NAME     = Schema_OleDb__Names.TRANSLATIONS.Columns.TARGET_CHARACTER_SET_NAME;
        }

        // ── TRUSTEE ───────────────────────────────────────────────────────────
        public static class Trustee
        {
            /// <summary>
            /// Four fields, all prefixed TRUSTEE_, with no _CATALOG or _SCHEMA field.
            /// </summary>
            public static readonly string TRUSTEE_NAME    = Schema_OleDb__Names.TRUSTEE.Columns.TRUSTEE_NAME;
            public static readonly string TRUSTEE_GUID    = Schema_OleDb__Names.TRUSTEE.Columns.TRUSTEE_GUID;
            public static readonly string TRUSTEE_PROPID  = Schema_OleDb__Names.TRUSTEE.Columns.TRUSTEE_PROPID;
            public static readonly string TRUSTEE_TYPE    = Schema_OleDb__Names.TRUSTEE.Columns.TRUSTEE_TYPE;
        }

        // ── USAGE_PRIVILEGES ──────────────────────────────────────────────────
        public static class Usage_Privileges
        {
            /// <summary>
            /// Eight fields. GRANTOR, GRANTEE, PRIVILEGE_TYPE and IS_GRANTABLE match
            /// Table_Privileges and Column_Privileges by name, but here an OBJECT_ triple plus
            /// OBJECT_TYPE takes the place of the TABLE_ triple.
            /// </summary>
            public static readonly string GRANTOR          = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.GRANTOR;
            public static readonly string GRANTEE          = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.GRANTEE;
            public static readonly string OBJECT_CATALOG   = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.OBJECT_CATALOG;
            public static readonly string OBJECT_SCHEMA    = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.OBJECT_SCHEMA;
            public static readonly string OBJECT_NAME      = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.OBJECT_NAME;
            public static readonly string OBJECT_TYPE      = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.OBJECT_TYPE;
            public static readonly string PRIVILEGE_TYPE   = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.PRIVILEGE_TYPE;
            public static readonly string IS_GRANTABLE     = Schema_OleDb__Names.USAGE_PRIVILEGES.Columns.IS_GRANTABLE;
        }

        // ── VIEW_COLUMN_USAGE ─────────────────────────────────────────────────
        public static class View_Column_Usage
        {
            /// <summary>
            /// Nine fields: a VIEW_ triple, a TABLE_ triple and the COLUMN_ trio, that is, the six
            /// View_Table_Usage names plus that trio.
            /// </summary>
            public static readonly string VIEW_CATALOG    = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.VIEW_CATALOG;
            public static readonly string VIEW_SCHEMA     = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.VIEW_SCHEMA;
            public static readonly string VIEW_NAME       = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.VIEW_NAME;
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.TABLE_NAME;
            public static readonly string COLUMN_NAME     = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.COLUMN_NAME;
            public static readonly string COLUMN_GUID     = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.COLUMN_GUID;
            public static readonly string COLUMN_PROPID   = Schema_OleDb__Names.VIEW_COLUMN_USAGE.Columns.COLUMN_PROPID;
        }

        // ── VIEWS ─────────────────────────────────────────────────────────────
        public static class Views
        {
            /// <summary>
            /// Nine fields. This group has TABLE_CATALOG, TABLE_SCHEMA and TABLE_NAME but no VIEW_
            /// triple, unlike View_Column_Usage and View_Table_Usage, and it adds VIEW_DEFINITION,
            /// CHECK_OPTION, IS_UPDATABLE, DESCRIPTION and a DATE_CREATED, DATE_MODIFIED pair.
            /// </summary>
            public static readonly string TABLE_CATALOG    = Schema_OleDb__Names.VIEWS.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA     = Schema_OleDb__Names.VIEWS.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME       = Schema_OleDb__Names.VIEWS.Columns.TABLE_NAME;
            public static readonly string VIEW_DEFINITION  = Schema_OleDb__Names.VIEWS.Columns.VIEW_DEFINITION;
            public static readonly string CHECK_OPTION     = Schema_OleDb__Names.VIEWS.Columns.CHECK_OPTION;
            public static readonly string IS_UPDATABLE     = Schema_OleDb__Names.VIEWS.Columns.IS_UPDATABLE;
            public static readonly string DESCRIPTION      = Schema_OleDb__Names.VIEWS.Columns.DESCRIPTION;
            public static readonly string DATE_CREATED     = Schema_OleDb__Names.VIEWS.Columns.DATE_CREATED;
            public static readonly string DATE_MODIFIED    = Schema_OleDb__Names.VIEWS.Columns.DATE_MODIFIED;
        }

        // ── VIEW_TABLE_USAGE ──────────────────────────────────────────────────
        public static class View_Table_Usage
        {
            /// <summary>
            /// Six fields, a VIEW_ triple then a TABLE_ triple; like the other groups, they are set
            /// by this class's own static initializer, independent of the rest.
            /// </summary>
            public static readonly string VIEW_CATALOG    = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.VIEW_CATALOG;
            public static readonly string VIEW_SCHEMA     = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.VIEW_SCHEMA;
            public static readonly string VIEW_NAME       = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.VIEW_NAME;
            public static readonly string TABLE_CATALOG   = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.TABLE_CATALOG;
            public static readonly string TABLE_SCHEMA    = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.TABLE_SCHEMA;
            public static readonly string TABLE_NAME      = Schema_OleDb__Names.VIEW_TABLE_USAGE.Columns.TABLE_NAME;
        }
    }
}
