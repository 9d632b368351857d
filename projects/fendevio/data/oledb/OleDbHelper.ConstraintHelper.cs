/*
 * Defines, for each named group, a fixed layout of slots: Count is the length an array for that
 * group needs, and the constants of its nested Idx class give the zero-based slot of each named
 * element. In every group with an Idx class, the values run from 0 to Count minus 1 without gaps,
 * so each slot has exactly one name. DbInfoKeywords, DbInfoLiterals and Sql_Languages have a Count
 * of 0 and no Idx. The values are public constants, which the compiler copies into calling code,
 * so a changed value takes effect there only after that code is rebuilt.
 */
using System.Data.OleDb;

namespace fendevio.data.oledb
{
    /// <summary>
    /// Element names recur across groups but their positions do not, so a slot must always come
    /// from the Idx class of the group being filled: TABLE_NAME is 2 in Tables, 4 in Indexes and 5
    /// in Table_Constraints.
    /// </summary>
    public static class OleDbSchemaRestriction
    {
        /// <summary>
        /// Assertions, Check_Constraints and Referential_Constraints share the same three slots,
        /// catalog, schema and name, at 0 to 2.
        /// </summary>
        public static class Assertions
        {
            /// <summary>
            /// Count is the array length rather than the highest index: three slots indexed 0 to 2
            /// give 3.
            /// </summary>
            public const int Count = 3;
            public static class Idx
            {
                public const int CONSTRAINT_CATALOG = 0;
                public const int CONSTRAINT_SCHEMA = 1;
                public const int CONSTRAINT_NAME = 2;
            }
        }

        /// <summary>
        /// One slot only; Schemata keeps CATALOG_NAME at the same index 0 and adds two more after
        /// it.
        /// </summary>
        public static class Catalogs
        {
            public const int Count = 1;
            public static class Idx
            {
                public const int CATALOG_NAME = 0;
            }
        }

        /// <summary>
        /// Follows the catalog, schema, name pattern, as do Collations and Translations.
        /// </summary>
        public static class Character_Sets
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int CHARACTER_SET_CATALOG = 0;
                public const int CHARACTER_SET_SCHEMA = 1;
                public const int CHARACTER_SET_NAME = 2;
            }
        }

        public static class Check_Constraints
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int CONSTRAINT_CATALOG = 0;
                public const int CONSTRAINT_SCHEMA = 1;
                public const int CONSTRAINT_NAME = 2;
            }
        }

        /// <summary>
        /// The table triple takes slots 0 to 2 and the constraint triple 3 to 5, the reverse of
        /// Key_Column_Usage and Table_Constraints, where the constraint comes first.
        /// </summary>
        public static class Check_Constraints_By_Table
        {
            public const int Count = 6;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int CONSTRAINT_CATALOG = 3;
                public const int CONSTRAINT_SCHEMA = 4;
                public const int CONSTRAINT_NAME = 5;
            }
        }

        public static class Collations
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int COLLATION_CATALOG = 0;
                public const int COLLATION_SCHEMA = 1;
                public const int COLLATION_NAME = 2;
            }
        }

        /// <summary>
        /// Slot 3 is COLUMN_NAME after a domain triple, not after a table triple as in Columns.
        /// </summary>
        public static class Column_Domain_Usage
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int DOMAIN_CATALOG = 0;
                public const int DOMAIN_SCHEMA = 1;
                public const int DOMAIN_NAME = 2;
                public const int COLUMN_NAME = 3;
            }
        }

        /// <summary>
        /// GRANTOR and GRANTEE follow four table-and-column slots, at 4 and 5; Table_Privileges has
        /// no column slot and puts them at 3 and 4.
        /// </summary>
        public static class Column_Privileges
        {
            public const int Count = 6;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int COLUMN_NAME = 3;
                public const int GRANTOR = 4;
                public const int GRANTEE = 5;
            }
        }

        /// <summary>
        /// Example: to narrow by column name alone, a caller would allocate an array of Count = 4
        /// elements and set only index 3, leaving the table slots 0 to 2 unset.
        /// </summary>
        public static class Columns
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int COLUMN_NAME = 3;
            }
        }

        /// <summary>
        /// The extra COLUMN_NAME slot at 3 pushes the constraint triple to 4 to 6, one place later
        /// than in Constraint_Table_Usage.
        /// </summary>
        public static class Constraint_Column_Usage
        {
            public const int Count = 7;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int COLUMN_NAME = 3;
                public const int CONSTRAINT_CATALOG = 4;
                public const int CONSTRAINT_SCHEMA = 5;
                public const int CONSTRAINT_NAME = 6;
            }
        }

        public static class Constraint_Table_Usage
        {
            public const int Count = 6;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int CONSTRAINT_CATALOG = 3;
                public const int CONSTRAINT_SCHEMA = 4;
                public const int CONSTRAINT_NAME = 5;
            }
        }

        /// <summary>
        /// A Count of 0 gives an empty array and there is no Idx class, so nothing can be placed by
        /// position for this group.
        /// </summary>
        public static class DbInfoKeywords
        {
            public const int Count = 0;
        }

        /// <summary>
        /// Zero slots, like DbInfoKeywords and Sql_Languages.
        /// </summary>
        public static class DbInfoLiterals
        {
            public const int Count = 0;
        }

        /// <summary>
        /// The PK_ table triple fills slots 0 to 2 and the FK_ triple 3 to 5, each in catalog,
        /// schema, name order; filling only one half leaves the other side unset.
        /// </summary>
        public static class Foreign_Keys
        {
            public const int Count = 6;
            public static class Idx
            {
                public const int PK_TABLE_CATALOG = 0;
                public const int PK_TABLE_SCHEMA = 1;
                public const int PK_TABLE_NAME = 2;
                public const int FK_TABLE_CATALOG = 3;
                public const int FK_TABLE_SCHEMA = 4;
                public const int FK_TABLE_NAME = 5;
            }
        }

        /// <summary>
        /// RELATION_ and FIELD_ names replace TABLE_ and COLUMN_, but the four positions match
        /// Columns one for one.
        /// </summary>
        public static class IBProvider_Field_Dimensions
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int RELATION_CATALOG = 0;
                public const int RELATION_SCHEMA = 1;
                public const int RELATION_NAME = 2;
                public const int FIELD_NAME = 3;
            }
        }

        /// <summary>
        /// INDEX_NAME and TYPE sit before TABLE_NAME, which is last at 4; only slots 0 and 1 line
        /// up with Tables.
        /// </summary>
        public static class Indexes
        {
            public const int Count = 5;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int INDEX_NAME = 2;
                public const int TYPE = 3;
                public const int TABLE_NAME = 4;
            }
        }

        /// <summary>
        /// Constraint triple first at 0 to 2, then the table triple at 3 to 5 and COLUMN_NAME at 6.
        /// </summary>
        public static class Key_Column_Usage
        {
            public const int Count = 7;
            public static class Idx
            {
                public const int CONSTRAINT_CATALOG = 0;
                public const int CONSTRAINT_SCHEMA = 1;
                public const int CONSTRAINT_NAME = 2;
                public const int TABLE_CATALOG = 3;
                public const int TABLE_SCHEMA = 4;
                public const int TABLE_NAME = 5;
                public const int COLUMN_NAME = 6;
            }
        }

        /// <summary>
        /// Table triple only; Statistics and Views use the same three positions.
        /// </summary>
        public static class Primary_Keys
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
            }
        }

        /// <summary>
        /// The three procedure groups share the procedure triple at 0 to 2 and differ only at 3:
        /// COLUMN_NAME here, PARAMETER_NAME in Procedure_Parameters, PROCEDURE_TYPE in Procedures.
        /// </summary>
        public static class Procedure_Columns
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int PROCEDURE_CATALOG = 0;
                public const int PROCEDURE_SCHEMA = 1;
                public const int PROCEDURE_NAME = 2;
                public const int COLUMN_NAME = 3;
            }
        }

        public static class Procedure_Parameters
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int PROCEDURE_CATALOG = 0;
                public const int PROCEDURE_SCHEMA = 1;
                public const int PROCEDURE_NAME = 2;
                public const int PARAMETER_NAME = 3;
            }
        }

        public static class Procedures
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int PROCEDURE_CATALOG = 0;
                public const int PROCEDURE_SCHEMA = 1;
                public const int PROCEDURE_NAME = 2;
                public const int PROCEDURE_TYPE = 3;
            }
        }

        /// <summary>
        /// Unlike most groups, slot 0 here is not a catalog; the same holds for SchemaGuids and
        /// Trustee.
        /// </summary>
        public static class Provider_Types
        {
            public const int Count = 2;
            public static class Idx
            {
                public const int DATA_TYPE = 0;
                public const int BEST_MATCH = 1;
            }
        }

		public static class Referential_Constraints
		{
            public const int Count = 3;
            public static class Idx
            {
                public const int CONSTRAINT_CATALOG = 0;
                public const int CONSTRAINT_SCHEMA = 1;
                public const int CONSTRAINT_NAME = 2;
            }
        }

        /// <summary>
        /// Its one constant is named Schema in mixed case, unlike the upper-case names elsewhere.
        /// </summary>
        public static class SchemaGuids
        {
            public const int Count = 1;
            public static class Idx
            {
                public const int Schema = 0;
            }
        }

        /// <summary>
        /// CATALOG_NAME keeps index 0 as in Catalogs, so the one-slot Catalogs layout is a prefix
        /// of this one.
        /// </summary>
        public static class Schemata
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int CATALOG_NAME = 0;
                public const int SCHEMA_NAME = 1;
                public const int SCHEMA_OWNER = 2;
            }
        }

        /// <summary>
        /// Zero slots, like DbInfoKeywords.
        /// </summary>
        public static class Sql_Languages
        {
            public const int Count = 0;
        }

        public static class Statistics
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
            }
        }

        /// <summary>
        /// The first six slots match Key_Column_Usage; slot 6 holds CONSTRAINT_TYPE where
        /// Key_Column_Usage has COLUMN_NAME.
        /// </summary>
        public static class Table_Constraints
        {
            public const int Count = 7;
            public static class Idx
            {
                public const int CONSTRAINT_CATALOG = 0;
                public const int CONSTRAINT_SCHEMA = 1;
                public const int CONSTRAINT_NAME = 2;
                public const int TABLE_CATALOG = 3;
                public const int TABLE_SCHEMA = 4;
                public const int TABLE_NAME = 5;
                public const int CONSTRAINT_TYPE = 6;
            }
        }

        public static class Table_Privileges
        {
            public const int Count = 5;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int GRANTOR = 3;
                public const int GRANTEE = 4;
            }
        }

        /// <summary>
        /// Seven slots: table triple, statistics triple at 3 to 5, then STATISTICS_TYPE at 6.
        /// </summary>
        public static class Table_Statistics
        {
            public const int Count = 7;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int STATISTICS_CATALOG = 3;
                public const int STATISTICS_SCHEMA = 4;
                public const int STATISTICS_NAME = 5;
                public const int STATISTICS_TYPE = 6;
            }
        }

        /// <summary>
        /// Example: to narrow by table type only, an array of 4 elements gets index 3 set and
        /// indexes 0 to 2 left unset.
        /// </summary>
        public static class Tables
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int TABLE_TYPE = 3;
            }
        }

        /// <summary>
        /// Same four positions as Tables, so an array laid out with Tables.Idx also fits this
        /// group.
        /// </summary>
        public static class Tables_Info
        {
            public const int Count = 4;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
                public const int TABLE_TYPE = 3;
            }
        }

        public static class Translations
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int TRANSLATION_CATALOG = 0;
                public const int TRANSLATION_SCHEMA = 1;
                public const int TRANSLATION_NAME = 2;
            }
        }

		/// <summary>
		/// Four slots without any catalog, schema, name triple.
		/// </summary>
		public static class Trustee
		{
            public const int Count = 4;
            public static class Idx
            {
                public const int TRUSTEE_NAME = 0;
                public const int TRUSTEE_GUID = 1;
                public const int TRUSTEE_PROPID = 2;
                public const int TRUSTEE_TYPE = 3;
            }
        }

        /// <summary>
        /// OBJECT_TYPE sits between the object triple and the grantor, which puts GRANTOR and
        /// GRANTEE at 4 and 5, as in Column_Privileges.
        /// </summary>
        public static class Usage_Privileges
        {
            public const int Count = 6;
            public static class Idx
            {
                public const int OBJECT_CATALOG = 0;
                public const int OBJECT_SCHEMA = 1;
                public const int OBJECT_NAME = 2;
                public const int OBJECT_TYPE = 3;
                public const int GRANTOR = 4;
                public const int GRANTEE = 5;
            }
        }

        /// <summary>
        /// View_Column_Usage and View_Table_Usage have identical three-slot layouts.
        /// </summary>
        public static class View_Column_Usage
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int VIEW_CATALOG = 0;
                public const int VIEW_SCHEMA = 1;
                public const int VIEW_NAME = 2;
            }
        }

        public static class View_Table_Usage
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int VIEW_CATALOG = 0;
                public const int VIEW_SCHEMA = 1;
                public const int VIEW_NAME = 2;
            }
        }

        /// <summary>
        /// Views names its slots TABLE_ rather than VIEW_, matching Primary_Keys and Statistics by
        /// both position and name.
        /// </summary>
        public static class Views
        {
            public const int Count = 3;
            public static class Idx
            {
                public const int TABLE_CATALOG = 0;
                public const int TABLE_SCHEMA = 1;
                public const int TABLE_NAME = 2;
            }
        }
    }
}
