

/*
 * Holds fixed string keys for a set of schema groups and their columns. Each nested static class
 * stands for one group, with the group's own name text in a Name field and its column names in a
 * nested Columns class. A caller reaches a key through a three-level path: for example,
 * Schema_OleDb__Names.PRIMARY_KEYS.Columns.PK_NAME yields "PK_NAME". There are no methods and no
 * changing state, so no call order matters; each value is set when its nested class is initialized
 * and is only read after that.
 */
namespace fendevio.data.oledb.core.schema.oledb
{
    /// <remarks>
    /// internal открыт для всего проекта (и компонентов её включающих).
    /// </remarks>
    internal static class Schema_OleDb__Names
    {
        /// <summary>
        /// The three groups before the numbered region use the same Name-plus-Columns layout, but
        /// their Name text keeps the mixed case of the class identifier. Here DbInfoKeywords gives
        /// "DbInfoKeywords", whereas the numbered groups turn an upper-case identifier into title
        /// case. This group declares a single column.
        /// </summary>
        public static class DbInfoKeywords
        {
            /// <summary>
            /// These fields are static readonly rather than const, so callers read the text from
            /// this class at run time instead of having it copied in at compile time. For the same
            /// reason, none of these fields can be a switch case label or an attribute argument,
            /// because both of those need compile-time constants.
            /// </summary>
            public static readonly string Name = "DbInfoKeywords";

            public static class Columns
            {
                /// <summary>
                /// The column text here is mixed case, like the Name above it, not upper case like
                /// the columns in the numbered region.
                /// </summary>
                public static readonly string Keyword = "Keyword";
            }
        }

        /// <summary>
        /// This group declares six columns, all in mixed case, so a key built from an all-caps
        /// spelling will not be the same string as any of them.
        /// </summary>
        public static class DbInfoLiterals
        {
            public static readonly string Name = "DbInfoLiterals";

            public static class Columns
            {
                /// <summary>
                /// LiteralName and Literal are two separate fields with different text, so choosing
                /// one in place of the other reads a different column.
                /// </summary>
                public static readonly string LiteralName = "LiteralName";

                public static readonly string LiteralValue = "LiteralValue";

                /// <summary>
                /// InvalidChars and InvalidStartingChars share a prefix but are distinct strings. A
                /// lookup with one never returns the other's column.
                /// </summary>
                public static readonly string InvalidChars = "InvalidChars";

                public static readonly string InvalidStartingChars = "InvalidStartingChars";

                public static readonly string Literal = "Literal";

                /// <summary>
                /// The text is "Maxlen", with only the first letter upper case. "MaxLen" or
                /// "MAXLEN" would be a different string, and whether that still matches depends on
                /// how the consuming code compares names.
                /// </summary>
                public static readonly string Maxlen = "Maxlen";
            }
        }

        /// <summary>
        /// This is the last of the mixed-case groups. Its Name and both column texts equal their
        /// identifiers exactly.
        /// </summary>
        public static class SchemaGuids
        {
            public static readonly string Name = "SchemaGuids";

            public static class Columns
            {
                /// <summary>
                /// Schema and RestrictionSupport are the only columns listed for this group. No
                /// other group in this class reuses either text.
                /// </summary>
                public static readonly string Schema = "Schema";

                public static readonly string RestrictionSupport = "RestrictionSupport";
            }
        }

        #region OLEDB_SCHEMAS

        // 1
        public static class ASSERTIONS
        {
            /// <summary>
            /// Each numbered group's Name is its identifier with every underscore-separated word
            /// capitalized and the rest lower-cased. ASSERTIONS gives "Assertions", and
            /// CHECK_CONSTRAINTS_BY_TABLE below gives "Check_Constraints_By_Table". The // numbers
            /// count the groups 1 to 34 in declaration order; nothing reads them, so they stay
            /// accurate only if they are renumbered by hand when a group is inserted.
            /// </summary>
            public static readonly string Name = "Assertions";

            /// <summary>
            /// In every numbered group, each column field's text is exactly its identifier.
            /// Renaming an identifier without changing its string, or the reverse, breaks that
            /// match without any compile error, because nothing is checked against the text.
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// The CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME triple recurs in
                /// ASSERTIONS, CHECK_CONSTRAINTS, CHECK_CONSTRAINTS_BY_TABLE,
                /// CONSTRAINT_COLUMN_USAGE, CONSTRAINT_TABLE_USAGE, KEY_COLUMN_USAGE,
                /// REFERENTIAL_CONSTRAINTS and TABLE_CONSTRAINTS. Each group owns its own copy, so
                /// editing the text here leaves the others unchanged.
                /// </summary>
                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                /// <summary>
                /// IS_DEFERRABLE and INITIALLY_DEFERRED appear only here and in TABLE_CONSTRAINTS.
                /// FOREIGN_KEYS instead uses a single DEFERRABILITY field with different text.
                /// </summary>
                public static readonly string IS_DEFERRABLE = "IS_DEFERRABLE";

                public static readonly string INITIALLY_DEFERRED = "INITIALLY_DEFERRED";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 2
        public static class CATALOGS
        {
            /// <summary>
            /// The catalog is named by CATALOG_NAME, not by a *_CATALOG field. The same
            /// CATALOG_NAME text appears again only in SCHEMATA.
            /// </summary>
            public static readonly string Name = "Catalogs";

            public static class Columns
            {
                public static readonly string CATALOG_NAME = "CATALOG_NAME";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 3
        public static class CHARACTER_SETS
        {
            /// <summary>
            /// The Name keeps the underscore, "Character_Sets", so a lookup written without it is a
            /// different string.
            /// </summary>
            public static readonly string Name = "Character_Sets";

            public static class Columns
            {
                /// <summary>
                /// The CHARACTER_SET_CATALOG, CHARACTER_SET_SCHEMA, CHARACTER_SET_NAME triple is
                /// also declared in COLLATIONS and COLUMNS. TRANSLATIONS uses SOURCE_ and TARGET_
                /// prefixed forms, and SCHEMATA uses a DEFAULT_ prefixed form, so those texts never
                /// equal these.
                /// </summary>
                public static readonly string CHARACTER_SET_CATALOG = "CHARACTER_SET_CATALOG";

                public static readonly string CHARACTER_SET_SCHEMA = "CHARACTER_SET_SCHEMA";

                public static readonly string CHARACTER_SET_NAME = "CHARACTER_SET_NAME";

                public static readonly string FORM_OF_USE = "FORM_OF_USE";

                public static readonly string NUMBER_OF_CHARACTERS = "NUMBER_OF_CHARACTERS";

                /// <summary>
                /// These three fields use "COLLATE", not "COLLATION". Their text therefore differs
                /// from the COLLATION_* fields in COLLATIONS and COLUMNS, and a key copied from
                /// there will not match.
                /// </summary>
                public static readonly string DEFAULT_COLLATE_CATALOG = "DEFAULT_COLLATE_CATALOG";

                public static readonly string DEFAULT_COLLATE_SCHEMA = "DEFAULT_COLLATE_SCHEMA";

                public static readonly string DEFAULT_COLLATE_NAME = "DEFAULT_COLLATE_NAME";
            }
        }

        // 4
        public static class CHECK_CONSTRAINTS
        {
            /// <summary>
            /// This group's five column texts are repeated unchanged in CHECK_CONSTRAINTS_BY_TABLE,
            /// which adds the TABLE_* triple in front of them.
            /// </summary>
            public static readonly string Name = "Check_Constraints";

            public static class Columns
            {
                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                /// <summary>
                /// CHECK_CLAUSE is declared only in this group and in CHECK_CONSTRAINTS_BY_TABLE.
                /// </summary>
                public static readonly string CHECK_CLAUSE = "CHECK_CLAUSE";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 5
        public static class CHECK_CONSTRAINTS_BY_TABLE
        {
            /// <summary>
            /// The Name has four capitalized words, "Check_Constraints_By_Table", following the
            /// same title-case rule as the other numbered groups.
            /// </summary>
            public static readonly string Name = "Check_Constraints_By_Table";

            public static class Columns
            {
                /// <summary>
                /// Declaration order here puts the table triple before the constraint triple.
                /// Nothing in this class depends on field order; it only affects reading.
                /// </summary>
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                public static readonly string CHECK_CLAUSE = "CHECK_CLAUSE";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 6
        public static class COLLATIONS
        {
            /// <summary>
            /// COLLATIONS names each collation by a COLLATION_* triple and links it to a character
            /// set through the CHARACTER_SET_* triple.
            /// </summary>
            public static readonly string Name = "Collations";

            public static class Columns
            {
                public static readonly string COLLATION_CATALOG = "COLLATION_CATALOG";

                public static readonly string COLLATION_SCHEMA = "COLLATION_SCHEMA";

                public static readonly string COLLATION_NAME = "COLLATION_NAME";

                public static readonly string CHARACTER_SET_CATALOG = "CHARACTER_SET_CATALOG";

                public static readonly string CHARACTER_SET_SCHEMA = "CHARACTER_SET_SCHEMA";

                public static readonly string CHARACTER_SET_NAME = "CHARACTER_SET_NAME";

                /// <summary>
                /// PAD_ATTRIBUTE is declared only in this group.
                /// </summary>
                public static readonly string PAD_ATTRIBUTE = "PAD_ATTRIBUTE";
            }
        }

        // 7
        public static class COLUMN_DOMAIN_USAGE
        {
            /// <summary>
            /// This group lists a DOMAIN_* triple, a TABLE_* triple and a column triple, nine
            /// fields in all.
            /// </summary>
            public static readonly string Name = "Column_Domain_Usage";

            public static class Columns
            {
                /// <summary>
                /// The DOMAIN_CATALOG, DOMAIN_SCHEMA, DOMAIN_NAME texts appear only here and in
                /// COLUMNS.
                /// </summary>
                public static readonly string DOMAIN_CATALOG = "DOMAIN_CATALOG";

                public static readonly string DOMAIN_SCHEMA = "DOMAIN_SCHEMA";

                public static readonly string DOMAIN_NAME = "DOMAIN_NAME";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                /// <summary>
                /// COLUMN_NAME travels with COLUMN_GUID and COLUMN_PROPID in most groups that
                /// describe columns. PROCEDURE_PARAMETERS has none of the three, and its parameters
                /// are named by PARAMETER_NAME instead.
                /// </summary>
                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";
            }
        }

        // 8
        public static class COLUMN_PRIVILEGES
        {
            /// <summary>
            /// This group keys privileges to a single column. TABLE_PRIVILEGES has the same grant
            /// fields without the column triple.
            /// </summary>
            public static readonly string Name = "Column_Privileges";

            public static class Columns
            {
                /// <summary>
                /// GRANTOR and GRANTEE are declared here, in TABLE_PRIVILEGES and in
                /// USAGE_PRIVILEGES, each group with its own copy.
                /// </summary>
                public static readonly string GRANTOR = "GRANTOR";

                public static readonly string GRANTEE = "GRANTEE";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                /// <summary>
                /// PRIVILEGE_TYPE and IS_GRANTABLE also appear in TABLE_PRIVILEGES and
                /// USAGE_PRIVILEGES.
                /// </summary>
                public static readonly string PRIVILEGE_TYPE = "PRIVILEGE_TYPE";

                public static readonly string IS_GRANTABLE = "IS_GRANTABLE";
            }
        }

        // 9
        public static class COLUMNS
        {
            /// <summary>
            /// The outer class COLUMNS and its nested class Columns differ only in case, which C#
            /// allows because identifiers are case-sensitive. Inside COLUMNS, the unqualified name
            /// Columns means the nested class, so the full path reads COLUMNS.Columns.TABLE_NAME.
            /// </summary>
            public static readonly string Name = "Columns";

            public static class Columns
            {
                /// <summary>
                /// This group declares 28 column fields. It combines the table triple, the column
                /// triple, type and length details, and character-set, collation and domain
                /// triples.
                /// </summary>
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";

                /// <summary>
                /// COLUMN_HASDEFAULT and COLUMN_DEFAULT are separate keys. PROCEDURE_PARAMETERS has
                /// a matching pair with the PARAMETER_ prefix, which is different text.
                /// </summary>
                public static readonly string COLUMN_HASDEFAULT = "COLUMN_HASDEFAULT";

                public static readonly string COLUMN_DEFAULT = "COLUMN_DEFAULT";

                public static readonly string COLUMN_FLAGS = "COLUMN_FLAGS";

                public static readonly string IS_NULLABLE = "IS_NULLABLE";

                /// <summary>
                /// DATA_TYPE is also declared in PROCEDURE_COLUMNS, PROCEDURE_PARAMETERS and
                /// PROVIDER_TYPES.
                /// </summary>
                public static readonly string DATA_TYPE = "DATA_TYPE";

                public static readonly string TYPE_GUID = "TYPE_GUID";

                /// <summary>
                /// CHARACTER_MAXIMUM_LENGTH, CHARACTER_OCTET_LENGTH, NUMERIC_PRECISION and
                /// NUMERIC_SCALE recur in PROCEDURE_COLUMNS and PROCEDURE_PARAMETERS.
                /// </summary>
                public static readonly string CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";

                public static readonly string CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";

                public static readonly string NUMERIC_PRECISION = "NUMERIC_PRECISION";

                public static readonly string NUMERIC_SCALE = "NUMERIC_SCALE";

                /// <summary>
                /// DATETIME_PRECISION is declared only in this group.
                /// </summary>
                public static readonly string DATETIME_PRECISION = "DATETIME_PRECISION";

                public static readonly string CHARACTER_SET_CATALOG = "CHARACTER_SET_CATALOG";

                public static readonly string CHARACTER_SET_SCHEMA = "CHARACTER_SET_SCHEMA";

                public static readonly string CHARACTER_SET_NAME = "CHARACTER_SET_NAME";

                public static readonly string COLLATION_CATALOG = "COLLATION_CATALOG";

                public static readonly string COLLATION_SCHEMA = "COLLATION_SCHEMA";

                public static readonly string COLLATION_NAME = "COLLATION_NAME";

                public static readonly string DOMAIN_CATALOG = "DOMAIN_CATALOG";

                public static readonly string DOMAIN_SCHEMA = "DOMAIN_SCHEMA";

                public static readonly string DOMAIN_NAME = "DOMAIN_NAME";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 10
        public static class CONSTRAINT_COLUMN_USAGE
        {
            /// <summary>
            /// This group carries the column triple. CONSTRAINT_TABLE_USAGE below has the same
            /// table and constraint triples but no column fields.
            /// </summary>
            public static readonly string Name = "Constraint_Column_Usage";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";
            }
        }

        // 11
        public static class CONSTRAINT_TABLE_USAGE
        {
            /// <summary>
            /// This group has six fields: the TABLE_* triple and the CONSTRAINT_* triple.
            /// </summary>
            public static readonly string Name = "Constraint_Table_Usage";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";
            }
        }

        // 12
        public static class FOREIGN_KEYS
        {
            /// <summary>
            /// This group has 18 fields. Six PK_ fields and six FK_ fields mirror each other:
            /// catalog, schema, table, column name, column GUID and column property id.
            /// </summary>
            public static readonly string Name = "Foreign_Keys";

            public static class Columns
            {
                /// <summary>
                /// Every field in the PK_ set has an FK_ counterpart of the same shape. Swapping a
                /// PK_ key for an FK_ key reads the other side of the relationship.
                /// </summary>
                public static readonly string PK_TABLE_CATALOG = "PK_TABLE_CATALOG";

                public static readonly string PK_TABLE_SCHEMA = "PK_TABLE_SCHEMA";

                public static readonly string PK_TABLE_NAME = "PK_TABLE_NAME";

                public static readonly string PK_COLUMN_NAME = "PK_COLUMN_NAME";

                public static readonly string PK_COLUMN_GUID = "PK_COLUMN_GUID";

                public static readonly string PK_COLUMN_PROPID = "PK_COLUMN_PROPID";

                public static readonly string FK_TABLE_CATALOG = "FK_TABLE_CATALOG";

                public static readonly string FK_TABLE_SCHEMA = "FK_TABLE_SCHEMA";

                public static readonly string FK_TABLE_NAME = "FK_TABLE_NAME";

                public static readonly string FK_COLUMN_NAME = "FK_COLUMN_NAME";

                public static readonly string FK_COLUMN_GUID = "FK_COLUMN_GUID";

                public static readonly string FK_COLUMN_PROPID = "FK_COLUMN_PROPID";

                /// <summary>
                /// Position is ORDINAL here and in PRIMARY_KEYS. Other groups such as
                /// KEY_COLUMN_USAGE and INDEXES use ORDINAL_POSITION, so the key must come from the
                /// right group.
                /// </summary>
                public static readonly string ORDINAL = "ORDINAL";

                /// <summary>
                /// UPDATE_RULE and DELETE_RULE are also declared in REFERENTIAL_CONSTRAINTS.
                /// </summary>
                public static readonly string UPDATE_RULE = "UPDATE_RULE";

                public static readonly string DELETE_RULE = "DELETE_RULE";

                /// <summary>
                /// PK_NAME and FK_NAME sit after the rule fields. PK_NAME is also declared in
                /// PRIMARY_KEYS.
                /// </summary>
                public static readonly string PK_NAME = "PK_NAME";

                public static readonly string FK_NAME = "FK_NAME";

                public static readonly string DEFERRABILITY = "DEFERRABILITY";
            }
        }

        // 13
        public static class INDEXES
        {
            /// <summary>
            /// This group has 25 fields: the table triple, an INDEX_* triple, per-index flags and
            /// sizes, and the column triple with its position.
            /// </summary>
            public static readonly string Name = "Indexes";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string INDEX_CATALOG = "INDEX_CATALOG";

                public static readonly string INDEX_SCHEMA = "INDEX_SCHEMA";

                public static readonly string INDEX_NAME = "INDEX_NAME";

                /// <summary>
                /// The field is PRIMARY_KEY, singular, which is distinct from the group class
                /// PRIMARY_KEYS.
                /// </summary>
                public static readonly string PRIMARY_KEY = "PRIMARY_KEY";

                public static readonly string UNIQUE = "UNIQUE";

                public static readonly string CLUSTERED = "CLUSTERED";

                /// <summary>
                /// TYPE is declared only in this group. PROVIDER_TYPES has no field with this text.
                /// </summary>
                public static readonly string TYPE = "TYPE";

                public static readonly string FILL_FACTOR = "FILL_FACTOR";

                public static readonly string INITIAL_SIZE = "INITIAL_SIZE";

                public static readonly string NULLS = "NULLS";

                public static readonly string SORT_BOOKMARKS = "SORT_BOOKMARKS";

                public static readonly string AUTO_UPDATE = "AUTO_UPDATE";

                public static readonly string NULL_COLLATION = "NULL_COLLATION";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                /// <summary>
                /// COLLATION here is a single field. Its text differs from the COLLATION_* triple
                /// in COLUMNS and COLLATIONS.
                /// </summary>
                public static readonly string COLLATION = "COLLATION";

                /// <summary>
                /// CARDINALITY is also declared in STATISTICS and TABLES_INFO. TABLE_STATISTICS
                /// uses prefixed cardinality fields instead.
                /// </summary>
                public static readonly string CARDINALITY = "CARDINALITY";

                public static readonly string PAGES = "PAGES";

                public static readonly string FILTER_CONDITION = "FILTER_CONDITION";

                public static readonly string INTEGRATED = "INTEGRATED";
            }
        }

        // 14
        public static class KEY_COLUMN_USAGE
        {
            /// <summary>
            /// Ten fields: the constraint triple, the table triple, the column triple and
            /// ORDINAL_POSITION.
            /// </summary>
            public static readonly string Name = "Key_Column_Usage";

            public static class Columns
            {
                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";
            }
        }

        // 15
        public static class PRIMARY_KEYS
        {
            /// <summary>
            /// Eight fields: the table triple, the column triple, ORDINAL and PK_NAME.
            /// </summary>
            public static readonly string Name = "Primary_Keys";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                public static readonly string ORDINAL = "ORDINAL";

                public static readonly string PK_NAME = "PK_NAME";
            }
        }

        // 16
        public static class PROCEDURE_COLUMNS
        {
            /// <summary>
            /// PROCEDURE_COLUMNS and PROCEDURE_PARAMETERS share the PROCEDURE_* triple, type and
            /// length fields, but differ elsewhere: this group has the column triple, TYPE_GUID and
            /// ROWSET_NUMBER.
            /// </summary>
            public static readonly string Name = "Procedure_Columns";

            public static class Columns
            {
                public static readonly string PROCEDURE_CATALOG = "PROCEDURE_CATALOG";

                public static readonly string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";

                public static readonly string PROCEDURE_NAME = "PROCEDURE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                /// <summary>
                /// ROWSET_NUMBER is declared only in this group.
                /// </summary>
                public static readonly string ROWSET_NUMBER = "ROWSET_NUMBER";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";

                public static readonly string IS_NULLABLE = "IS_NULLABLE";

                public static readonly string DATA_TYPE = "DATA_TYPE";

                public static readonly string TYPE_GUID = "TYPE_GUID";

                public static readonly string CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";

                public static readonly string CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";

                public static readonly string NUMERIC_PRECISION = "NUMERIC_PRECISION";

                public static readonly string NUMERIC_SCALE = "NUMERIC_SCALE";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 17
        public static class PROCEDURE_PARAMETERS
        {
            /// <summary>
            /// Parameters are named by PARAMETER_NAME, with no GUID or property id fields and no
            /// TYPE_GUID.
            /// </summary>
            public static readonly string Name = "Procedure_Parameters";

            public static class Columns
            {
                public static readonly string PROCEDURE_CATALOG = "PROCEDURE_CATALOG";

                public static readonly string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";

                public static readonly string PROCEDURE_NAME = "PROCEDURE_NAME";

                public static readonly string PARAMETER_NAME = "PARAMETER_NAME";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";

                /// <summary>
                /// PARAMETER_TYPE, PARAMETER_HASDEFAULT and PARAMETER_DEFAULT are declared only in
                /// this group.
                /// </summary>
                public static readonly string PARAMETER_TYPE = "PARAMETER_TYPE";

                public static readonly string PARAMETER_HASDEFAULT = "PARAMETER_HASDEFAULT";

                public static readonly string PARAMETER_DEFAULT = "PARAMETER_DEFAULT";

                public static readonly string IS_NULLABLE = "IS_NULLABLE";

                public static readonly string DATA_TYPE = "DATA_TYPE";

                public static readonly string CHARACTER_MAXIMUM_LENGTH = "CHARACTER_MAXIMUM_LENGTH";

                public static readonly string CHARACTER_OCTET_LENGTH = "CHARACTER_OCTET_LENGTH";

                public static readonly string NUMERIC_PRECISION = "NUMERIC_PRECISION";

                public static readonly string NUMERIC_SCALE = "NUMERIC_SCALE";

                public static readonly string DESCRIPTION = "DESCRIPTION";

                /// <summary>
                /// TYPE_NAME and LOCAL_TYPE_NAME are also declared in PROVIDER_TYPES.
                /// </summary>
                public static readonly string TYPE_NAME = "TYPE_NAME";

                public static readonly string LOCAL_TYPE_NAME = "LOCAL_TYPE_NAME";
            }
        }

        // 18
        public static class PROCEDURES
        {
            /// <summary>
            /// Eight fields: the PROCEDURE_* triple, PROCEDURE_TYPE, PROCEDURE_DEFINITION,
            /// DESCRIPTION and two date fields.
            /// </summary>
            public static readonly string Name = "Procedures";

            public static class Columns
            {
                public static readonly string PROCEDURE_CATALOG = "PROCEDURE_CATALOG";

                public static readonly string PROCEDURE_SCHEMA = "PROCEDURE_SCHEMA";

                public static readonly string PROCEDURE_NAME = "PROCEDURE_NAME";

                public static readonly string PROCEDURE_TYPE = "PROCEDURE_TYPE";

                public static readonly string PROCEDURE_DEFINITION = "PROCEDURE_DEFINITION";

                public static readonly string DESCRIPTION = "DESCRIPTION";

                /// <summary>
                /// DATE_CREATED and DATE_MODIFIED also appear in TABLES and VIEWS, but not in
                /// TABLES_INFO.
                /// </summary>
                public static readonly string DATE_CREATED = "DATE_CREATED";

                public static readonly string DATE_MODIFIED = "DATE_MODIFIED";
            }
        }

        // 19
        public static class PROVIDER_TYPES
        {
            /// <summary>
            /// Unlike most numbered groups, this one has no catalog, schema or name triple.
            /// TYPE_NAME is its naming field.
            /// </summary>
            public static readonly string Name = "Provider_Types";

            public static class Columns
            {
                public static readonly string TYPE_NAME = "TYPE_NAME";

                public static readonly string DATA_TYPE = "DATA_TYPE";

                public static readonly string COLUMN_SIZE = "COLUMN_SIZE";

                /// <summary>
                /// LITERAL_PREFIX and LITERAL_SUFFIX are upper case, unlike the mixed-case literal
                /// fields in DbInfoLiterals, so keys from the two groups never coincide.
                /// </summary>
                public static readonly string LITERAL_PREFIX = "LITERAL_PREFIX";

                public static readonly string LITERAL_SUFFIX = "LITERAL_SUFFIX";

                public static readonly string CREATE_PARAMS = "CREATE_PARAMS";

                public static readonly string IS_NULLABLE = "IS_NULLABLE";

                public static readonly string CASE_SENSITIVE = "CASE_SENSITIVE";

                public static readonly string SEARCHABLE = "SEARCHABLE";

                public static readonly string UNSIGNED_ATTRIBUTE = "UNSIGNED_ATTRIBUTE";

                public static readonly string FIXED_PREC_SCALE = "FIXED_PREC_SCALE";

                public static readonly string AUTO_UNIQUE_VALUE = "AUTO_UNIQUE_VALUE";

                public static readonly string LOCAL_TYPE_NAME = "LOCAL_TYPE_NAME";

                public static readonly string MINIMUM_SCALE = "MINIMUM_SCALE";

                public static readonly string MAXIMUM_SCALE = "MAXIMUM_SCALE";

                /// <summary>
                /// The identifier GUID is an ordinary name in C# and does not clash with the
                /// System.Guid type name, because that type is spelled differently.
                /// </summary>
                public static readonly string GUID = "GUID";

                public static readonly string TYPELIB = "TYPELIB";

                public static readonly string VERSION = "VERSION";

                public static readonly string IS_LONG = "IS_LONG";

                /// <summary>
                /// BEST_MATCH, IS_LONG and IS_FIXEDLENGTH are declared only in this group.
                /// </summary>
                public static readonly string BEST_MATCH = "BEST_MATCH";

                public static readonly string IS_FIXEDLENGTH = "IS_FIXEDLENGTH";
            }
        }

        // 20
        public static class REFERENTIAL_CONSTRAINTS
        {
            /// <summary>
            /// This group has the constraint triple, a UNIQUE_CONSTRAINT_* triple, MATCH_OPTION,
            /// the two rule fields and DESCRIPTION.
            /// </summary>
            public static readonly string Name = "Referential_Constraints";

            public static class Columns
            {
                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                public static readonly string UNIQUE_CONSTRAINT_CATALOG = "UNIQUE_CONSTRAINT_CATALOG";

                public static readonly string UNIQUE_CONSTRAINT_SCHEMA = "UNIQUE_CONSTRAINT_SCHEMA";

                public static readonly string UNIQUE_CONSTRAINT_NAME = "UNIQUE_CONSTRAINT_NAME";

                /// <summary>
                /// MATCH_OPTION is declared only in this group.
                /// </summary>
                public static readonly string MATCH_OPTION = "MATCH_OPTION";

                public static readonly string UPDATE_RULE = "UPDATE_RULE";

                public static readonly string DELETE_RULE = "DELETE_RULE";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 21
        public static class SCHEMATA
        {
            /// <summary>
            /// Here CATALOG_NAME and SCHEMA_NAME name the entry directly rather than through a
            /// *_CATALOG or *_SCHEMA field.
            /// </summary>
            public static readonly string Name = "Schemata";

            public static class Columns
            {
                public static readonly string CATALOG_NAME = "CATALOG_NAME";

                public static readonly string SCHEMA_NAME = "SCHEMA_NAME";

                public static readonly string SCHEMA_OWNER = "SCHEMA_OWNER";

                /// <summary>
                /// These use a DEFAULT_CHARACTER_SET_ prefix, so they do not equal the
                /// CHARACTER_SET_* texts in other groups.
                /// </summary>
                public static readonly string DEFAULT_CHARACTER_SET_CATALOG = "DEFAULT_CHARACTER_SET_CATALOG";

                public static readonly string DEFAULT_CHARACTER_SET_SCHEMA = "DEFAULT_CHARACTER_SET_SCHEMA";

                public static readonly string DEFAULT_CHARACTER_SET_NAME = "DEFAULT_CHARACTER_SET_NAME";
            }
        }

        // 22
        public static class SQL_LANGUAGES
        {
            /// <summary>
            /// The Name is "Sql_Languages", with only the first letter of SQL upper case under the
            /// title-case rule. All seven fields start with SQL_LANGUAGE_, and none is shared with
            /// another group.
            /// </summary>
            public static readonly string Name = "Sql_Languages";

            public static class Columns
            {
                public static readonly string SQL_LANGUAGE_SOURCE = "SQL_LANGUAGE_SOURCE";

                public static readonly string SQL_LANGUAGE_YEAR = "SQL_LANGUAGE_YEAR";

                public static readonly string SQL_LANGUAGE_CONFORMANCE = "SQL_LANGUAGE_CONFORMANCE";

                public static readonly string SQL_LANGUAGE_INTEGRITY = "SQL_LANGUAGE_INTEGRITY";

                public static readonly string SQL_LANGUAGE_IMPLEMENTATION = "SQL_LANGUAGE_IMPLEMENTATION";

                public static readonly string SQL_LANGUAGE_BINDING_STYLE = "SQL_LANGUAGE_BINDING_STYLE";

                public static readonly string SQL_LANGUAGE_PROGRAMMING_LANGUAGE = "SQL_LANGUAGE_PROGRAMMING_LANGUAGE";
            }
        }

        // 23
        public static class STATISTICS
        {
            /// <summary>
            /// Four fields: the table triple and CARDINALITY.
            /// </summary>
            public static readonly string Name = "Statistics";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string CARDINALITY = "CARDINALITY";
            }
        }

        // 24
        public static class TABLE_CONSTRAINTS
        {
            /// <summary>
            /// Ten fields. They pair a constraint triple with the table it belongs to, and add
            /// CONSTRAINT_TYPE, the two deferral fields and DESCRIPTION.
            /// </summary>
            public static readonly string Name = "Table_Constraints";

            public static class Columns
            {
                public static readonly string CONSTRAINT_CATALOG = "CONSTRAINT_CATALOG";

                public static readonly string CONSTRAINT_SCHEMA = "CONSTRAINT_SCHEMA";

                public static readonly string CONSTRAINT_NAME = "CONSTRAINT_NAME";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                /// <summary>
                /// CONSTRAINT_TYPE is declared only in this group.
                /// </summary>
                public static readonly string CONSTRAINT_TYPE = "CONSTRAINT_TYPE";

                public static readonly string IS_DEFERRABLE = "IS_DEFERRABLE";

                public static readonly string INITIALLY_DEFERRED = "INITIALLY_DEFERRED";

                public static readonly string DESCRIPTION = "DESCRIPTION";
            }
        }

        // 25
        public static class TABLE_PRIVILEGES
        {
            /// <summary>
            /// Seven fields: the grant pair, the table triple, PRIVILEGE_TYPE and IS_GRANTABLE.
            /// </summary>
            public static readonly string Name = "Table_Privileges";

            public static class Columns
            {
                public static readonly string GRANTOR = "GRANTOR";

                public static readonly string GRANTEE = "GRANTEE";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string PRIVILEGE_TYPE = "PRIVILEGE_TYPE";

                public static readonly string IS_GRANTABLE = "IS_GRANTABLE";
            }
        }

        // 26
        public static class TABLES_INFO
        {
            /// <summary>
            /// TABLES_INFO is declared before TABLES. It repeats most TABLES fields and adds
            /// bookmark, version and cardinality fields, but has no DATE_CREATED or DATE_MODIFIED.
            /// </summary>
            public static readonly string Name = "Tables_Info";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string TABLE_TYPE = "TABLE_TYPE";

                public static readonly string TABLE_GUID = "TABLE_GUID";

                /// <summary>
                /// The four BOOKMARK_ fields and BOOKMARKS are declared only in this group.
                /// SORT_BOOKMARKS in INDEXES is different text.
                /// </summary>
                public static readonly string BOOKMARKS = "BOOKMARKS";

                public static readonly string BOOKMARK_TYPE = "BOOKMARK_TYPE";

                public static readonly string BOOKMARK_DATATYPE = "BOOKMARK_DATATYPE";

                public static readonly string BOOKMARK_MAXIMUM_LENGTH = "BOOKMARK_MAXIMUM_LENGTH";

                public static readonly string BOOKMARK_INFORMATION = "BOOKMARK_INFORMATION";

                public static readonly string TABLE_VERSION = "TABLE_VERSION";

                public static readonly string CARDINALITY = "CARDINALITY";

                public static readonly string DESCRIPTION = "DESCRIPTION";

                public static readonly string TABLE_PROPID = "TABLE_PROPID";
            }
        }

        // 27
        public static class TABLES
        {
            /// <summary>
            /// Nine fields: the table triple, TABLE_TYPE, TABLE_GUID, DESCRIPTION, TABLE_PROPID and
            /// two date fields.
            /// </summary>
            public static readonly string Name = "Tables";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string TABLE_TYPE = "TABLE_TYPE";

                public static readonly string TABLE_GUID = "TABLE_GUID";

                public static readonly string DESCRIPTION = "DESCRIPTION";

                public static readonly string TABLE_PROPID = "TABLE_PROPID";

                public static readonly string DATE_CREATED = "DATE_CREATED";

                public static readonly string DATE_MODIFIED = "DATE_MODIFIED";
            }
        }

        // 28
        public static class TABLE_STATISTICS
        {
            /// <summary>
            /// This group has 18 fields. It adds a STATISTICS_* triple and STATISTICS_TYPE to the
            /// table and column triples.
            /// </summary>
            public static readonly string Name = "Table_Statistics";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string STATISTICS_CATALOG = "STATISTICS_CATALOG";

                public static readonly string STATISTICS_SCHEMA = "STATISTICS_SCHEMA";

                public static readonly string STATISTICS_NAME = "STATISTICS_NAME";

                public static readonly string STATISTICS_TYPE = "STATISTICS_TYPE";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";

                public static readonly string ORDINAL_POSITION = "ORDINAL_POSITION";

                /// <summary>
                /// SAMPLE_PCT, LAST_UPDATE_TIME and NO_OF_RANGES are declared only in this group.
                /// </summary>
                public static readonly string SAMPLE_PCT = "SAMPLE_PCT";

                public static readonly string LAST_UPDATE_TIME = "LAST_UPDATE_TIME";

                public static readonly string NO_OF_RANGES = "NO_OF_RANGES";

                /// <summary>
                /// The three cardinality fields are prefixed COLUMN_, TUPLE_ and TABLE_. This group
                /// has no plain CARDINALITY field.
                /// </summary>
                public static readonly string COLUMN_CARDINALITY = "COLUMN_CARDINALITY";

                public static readonly string TUPLE_CARDINALITY = "TUPLE_CARDINALITY";

                public static readonly string TABLE_CARDINALITY = "TABLE_CARDINALITY";

                public static readonly string AVG_COLUMN_LENGTH = "AVG_COLUMN_LENGTH";
            }
        }

        // 29
        public static class TRANSLATIONS
        {
            /// <summary>
            /// Nine fields: a TRANSLATION_* triple and two prefixed character-set triples.
            /// </summary>
            public static readonly string Name = "Translations";

            public static class Columns
            {
                public static readonly string TRANSLATION_CATALOG = "TRANSLATION_CATALOG";

                public static readonly string TRANSLATION_SCHEMA = "TRANSLATION_SCHEMA";

                public static readonly string TRANSLATION_NAME = "TRANSLATION_NAME";

                /// <summary>
                /// The SOURCE_ and TARGET_ triples are only for this group.
                /// </summary>
                public static readonly string SOURCE_CHARACTER_SET_CATALOG = "SOURCE_CHARACTER_SET_CATALOG";

                public static readonly string SOURCE_CHARACTER_SET_SCHEMA = "SOURCE_CHARACTER_SET_SCHEMA";

                public static readonly string SOURCE_CHARACTER_SET_NAME = "SOURCE_CHARACTER_SET_NAME";

                public static readonly string TARGET_CHARACTER_SET_CATALOG = "TARGET_CHARACTER_SET_CATALOG";

                public static readonly string TARGET_CHARACTER_SET_SCHEMA = "TARGET_CHARACTER_SET_SCHEMA";

                public static readonly string TARGET_CHARACTER_SET_NAME = "TARGET_CHARACTER_SET_NAME";
            }
        }

        // 30
        public static class TRUSTEE
        {
            /// <summary>
            /// Four TRUSTEE_ fields follow the same name, GUID and property id pattern as the
            /// column triple, plus TRUSTEE_TYPE.
            /// </summary>
            public static readonly string Name = "Trustee";

            public static class Columns
            {
                public static readonly string TRUSTEE_NAME = "TRUSTEE_NAME";

                public static readonly string TRUSTEE_GUID = "TRUSTEE_GUID";

                public static readonly string TRUSTEE_PROPID = "TRUSTEE_PROPID";

                public static readonly string TRUSTEE_TYPE = "TRUSTEE_TYPE";
            }
        }

        // 31
        public static class USAGE_PRIVILEGES
        {
            /// <summary>
            /// Objects here are named by an OBJECT_* triple plus OBJECT_TYPE, not by the TABLE_*
            /// fields used in the other privilege groups.
            /// </summary>
            public static readonly string Name = "Usage_Privileges";

            public static class Columns
            {
                public static readonly string GRANTOR = "GRANTOR";

                public static readonly string GRANTEE = "GRANTEE";

                public static readonly string OBJECT_CATALOG = "OBJECT_CATALOG";

                public static readonly string OBJECT_SCHEMA = "OBJECT_SCHEMA";

                public static readonly string OBJECT_NAME = "OBJECT_NAME";

                public static readonly string OBJECT_TYPE = "OBJECT_TYPE";

                public static readonly string PRIVILEGE_TYPE = "PRIVILEGE_TYPE";

                public static readonly string IS_GRANTABLE = "IS_GRANTABLE";
            }
        }

        // 32
        public static class VIEW_COLUMN_USAGE
        {
            /// <summary>
            /// Nine fields: a VIEW_* triple, then the TABLE_* triple, then the column triple.
            /// </summary>
            public static readonly string Name = "View_Column_Usage";

            public static class Columns
            {
                public static readonly string VIEW_CATALOG = "VIEW_CATALOG";

                public static readonly string VIEW_SCHEMA = "VIEW_SCHEMA";

                public static readonly string VIEW_NAME = "VIEW_NAME";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                public static readonly string COLUMN_NAME = "COLUMN_NAME";

                public static readonly string COLUMN_GUID = "COLUMN_GUID";

                public static readonly string COLUMN_PROPID = "COLUMN_PROPID";
            }
        }

        // 33
        public static class VIEWS
        {
            /// <summary>
            /// VIEWS has no VIEW_CATALOG, VIEW_SCHEMA or VIEW_NAME fields. Its naming triple is
            /// TABLE_CATALOG, TABLE_SCHEMA and TABLE_NAME, so filtering this group by name uses
            /// those keys.
            /// </summary>
            public static readonly string Name = "Views";

            public static class Columns
            {
                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";

                /// <summary>
                /// VIEW_DEFINITION, CHECK_OPTION and IS_UPDATABLE are declared only in this group.
                /// </summary>
                public static readonly string VIEW_DEFINITION = "VIEW_DEFINITION";

                public static readonly string CHECK_OPTION = "CHECK_OPTION";

                public static readonly string IS_UPDATABLE = "IS_UPDATABLE";

                public static readonly string DESCRIPTION = "DESCRIPTION";

                public static readonly string DATE_CREATED = "DATE_CREATED";

                public static readonly string DATE_MODIFIED = "DATE_MODIFIED";
            }
        }

        // 34
        public static class VIEW_TABLE_USAGE
        {
            /// <summary>
            /// This group lists the same VIEW_* and TABLE_* triples as VIEW_COLUMN_USAGE, without
            /// the three column fields.
            /// </summary>
            public static readonly string Name = "View_Table_Usage";

            public static class Columns
            {
                public static readonly string VIEW_CATALOG = "VIEW_CATALOG";

                public static readonly string VIEW_SCHEMA = "VIEW_SCHEMA";

                public static readonly string VIEW_NAME = "VIEW_NAME";

                public static readonly string TABLE_CATALOG = "TABLE_CATALOG";

                public static readonly string TABLE_SCHEMA = "TABLE_SCHEMA";

                public static readonly string TABLE_NAME = "TABLE_NAME";
            }
        }

        #endregion
    }
}
