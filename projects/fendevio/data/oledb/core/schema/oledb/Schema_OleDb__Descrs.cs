/*
 * Declares one static descriptor per OLE DB schema rowset. Each descriptor ties the schema GUID to
 * a display name and, for schemas that accept filtering, to the positional restriction list in
 * Schema_OleDb__RestrictionDescrs. Schema_OleDb__Utils gathers every descriptor into its own
 * ID-sorted table, so the order of fields here does not affect lookups. A descriptor added here
 * must also be inserted into that table at its sorted position. Names come from
 * Schema_OleDb__Names, except for IBProvider_Field_Dimensions, which uses a literal.
 */
using fendevio.data.oledb.structure;
using fendevio.lib.structure; using fendevio.lib.oledb;


namespace fendevio.data.oledb.core.schema.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal static class Schema_OleDb__Descrs
{

/// <summary>
/// Has a one-entry restriction list. Schema_OleDb__Supports gives the same GUID a mask of 1, one
/// bit for that one restriction, so changing either count means changing both.
/// </summary>
public static readonly Schema_OleDb__Descr SchemaGuids = new

	Schema_OleDb__Descr(OleDbSchemaGuid.SchemaGuids
	  , Schema_OleDb__Names.SchemaGuids.Name
	  , Schema_OleDb__RestrictionDescrs.SchemaGuids
	);

/// <summary>
/// Takes no restriction list here, matching the zero mask that Schema_OleDb__Supports declares for
/// DbInfoKeywords and DbInfoLiterals.
/// </summary>
public static readonly Schema_OleDb__Descr DbInfoKeywords = new

	Schema_OleDb__Descr(OleDbSchemaGuid.DbInfoKeywords
	  , Schema_OleDb__Names.DbInfoKeywords.Name
	);

public static readonly Schema_OleDb__Descr DbInfoLiterals = new

	Schema_OleDb__Descr(OleDbSchemaGuid.DbInfoLiterals
	  , Schema_OleDb__Names.DbInfoLiterals.Name
	);


/// <summary>
/// Built with two arguments only, so GetSchemaName can name it but this file supplies no
/// restriction descriptions for it.
/// </summary>
public static readonly Schema_OleDb__Descr Assertions = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Assertions
	  , Schema_OleDb__Names.ASSERTIONS.Name
	);

/// <summary>
/// Catalogs, Character_Sets, Collations and Columns pass restriction lists; the constraint, usage
/// and privilege schemas after them do not. Each list comes from the array of the same name, and
/// pointing a descriptor at another schema's array would bind its restriction positions to the
/// wrong column names.
/// </summary>
public static readonly Schema_OleDb__Descr Catalogs = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Catalogs
	  , Schema_OleDb__Names.CATALOGS.Name
	  , Schema_OleDb__RestrictionDescrs.Catalogs
	);

public static readonly Schema_OleDb__Descr Character_Sets = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Character_Sets
	  , Schema_OleDb__Names.CHARACTER_SETS.Name
	  , Schema_OleDb__RestrictionDescrs.Character_Sets
	);

public static readonly Schema_OleDb__Descr Collations = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Collations
	  , Schema_OleDb__Names.COLLATIONS.Name
	  , Schema_OleDb__RestrictionDescrs.Collations
	);

public static readonly Schema_OleDb__Descr Columns = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Columns
	  , Schema_OleDb__Names.COLUMNS.Name
	  , Schema_OleDb__RestrictionDescrs.Columns
	);

public static readonly Schema_OleDb__Descr Check_Constraints = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Check_Constraints
	  , Schema_OleDb__Names.CHECK_CONSTRAINTS.Name
	);

public static readonly Schema_OleDb__Descr Constraint_Column_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Constraint_Column_Usage
	  , Schema_OleDb__Names.CONSTRAINT_COLUMN_USAGE.Name
	);

public static readonly Schema_OleDb__Descr Constraint_Table_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Constraint_Table_Usage
	  , Schema_OleDb__Names.CONSTRAINT_TABLE_USAGE.Name
	);

public static readonly Schema_OleDb__Descr Key_Column_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Key_Column_Usage
	  , Schema_OleDb__Names.KEY_COLUMN_USAGE.Name
	);

public static readonly Schema_OleDb__Descr Referential_Constraints = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Referential_Constraints
	  , Schema_OleDb__Names.REFERENTIAL_CONSTRAINTS.Name
	);

public static readonly Schema_OleDb__Descr Table_Constraints = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Table_Constraints
	  , Schema_OleDb__Names.TABLE_CONSTRAINTS.Name
	);

public static readonly Schema_OleDb__Descr Column_Domain_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Column_Domain_Usage
	  , Schema_OleDb__Names.COLUMN_DOMAIN_USAGE.Name
	);

/// <summary>
/// Indexes passes a five-entry list, the longest here after the six entries of Foreign_Keys.
/// </summary>
public static readonly Schema_OleDb__Descr Indexes = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Indexes
	  , Schema_OleDb__Names.INDEXES.Name
	  , Schema_OleDb__RestrictionDescrs.Indexes
	);

public static readonly Schema_OleDb__Descr Column_Privileges = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Column_Privileges
	  , Schema_OleDb__Names.COLUMN_PRIVILEGES.Name
	);

public static readonly Schema_OleDb__Descr Table_Privileges = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Table_Privileges
	  , Schema_OleDb__Names.TABLE_PRIVILEGES.Name
	);

public static readonly Schema_OleDb__Descr Usage_Privileges = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Usage_Privileges
	  , Schema_OleDb__Names.USAGE_PRIVILEGES.Name
	);

/// <summary>
/// Procedures passes a list; Schemata, Sql_Languages and Statistics after it do not, and Tables
/// resumes with one.
/// </summary>
public static readonly Schema_OleDb__Descr Procedures = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Procedures
	  , Schema_OleDb__Names.PROCEDURES.Name
	  , Schema_OleDb__RestrictionDescrs.Procedures
	);

public static readonly Schema_OleDb__Descr Schemata = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Schemata
	  , Schema_OleDb__Names.SCHEMATA.Name
	);

public static readonly Schema_OleDb__Descr Sql_Languages = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Sql_Languages
	  , Schema_OleDb__Names.SQL_LANGUAGES.Name
	);

public static readonly Schema_OleDb__Descr Statistics = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Statistics
	  , Schema_OleDb__Names.STATISTICS.Name
	);

public static readonly Schema_OleDb__Descr Tables = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Tables
	  , Schema_OleDb__Names.TABLES.Name
	  , Schema_OleDb__RestrictionDescrs.Tables
	);

/// <summary>
/// Translations and Provider_Types have no list; Views has one, while View_Column_Usage and
/// View_Table_Usage do not.
/// </summary>
public static readonly Schema_OleDb__Descr Translations = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Translations
	  , Schema_OleDb__Names.TRANSLATIONS.Name
	);

public static readonly Schema_OleDb__Descr Provider_Types = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Provider_Types
	  , Schema_OleDb__Names.PROVIDER_TYPES.Name
	);

public static readonly Schema_OleDb__Descr Views = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Views
	  , Schema_OleDb__Names.VIEWS.Name
	  , Schema_OleDb__RestrictionDescrs.Views
	);

public static readonly Schema_OleDb__Descr View_Column_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.View_Column_Usage
	  , Schema_OleDb__Names.VIEW_COLUMN_USAGE.Name
	);

public static readonly Schema_OleDb__Descr View_Table_Usage = new

	Schema_OleDb__Descr(OleDbSchemaGuid.View_Table_Usage
	  , Schema_OleDb__Names.VIEW_TABLE_USAGE.Name
	);

/// <summary>
/// Procedure_Parameters through Tables_Info all pass lists, while Trustee, Table_Statistics and
/// Check_Constraints_By_Table after them do not.
/// </summary>
public static readonly Schema_OleDb__Descr Procedure_Parameters = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Procedure_Parameters
	  , Schema_OleDb__Names.PROCEDURE_PARAMETERS.Name
	  , Schema_OleDb__RestrictionDescrs.Procedure_Parameters
	);

public static readonly Schema_OleDb__Descr Foreign_Keys = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Foreign_Keys
	  , Schema_OleDb__Names.FOREIGN_KEYS.Name
	  , Schema_OleDb__RestrictionDescrs.Foreign_Keys
	);

public static readonly Schema_OleDb__Descr Primary_Keys = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Primary_Keys
	  , Schema_OleDb__Names.PRIMARY_KEYS.Name
	  , Schema_OleDb__RestrictionDescrs.Primary_Keys
	);

public static readonly Schema_OleDb__Descr Procedure_Columns = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Procedure_Columns
	  , Schema_OleDb__Names.PROCEDURE_COLUMNS.Name
	  , Schema_OleDb__RestrictionDescrs.Procedure_Columns
	);

public static readonly Schema_OleDb__Descr Tables_Info = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Tables_Info
	  , Schema_OleDb__Names.TABLES_INFO.Name
	  , Schema_OleDb__RestrictionDescrs.Tables_Info
	);

public static readonly Schema_OleDb__Descr Trustee = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Trustee
	  , Schema_OleDb__Names.TRUSTEE.Name
	);

public static readonly Schema_OleDb__Descr Table_Statistics = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Table_Statistics
	  , Schema_OleDb__Names.TABLE_STATISTICS.Name
	);

public static readonly Schema_OleDb__Descr Check_Constraints_By_Table = new

	Schema_OleDb__Descr(OleDbSchemaGuid.Check_Constraints_By_Table
	  , Schema_OleDb__Names.CHECK_CONSTRAINTS_BY_TABLE.Name
	);


/// <summary>
/// Pairs a provider-specific GUID from OleDbSchemaGuid with a literal name and has no restriction
/// list. It is listed first in the ID-sorted table in Schema_OleDb__Utils.
/// </summary>
public static readonly Schema_OleDb__Descr IBProvider_Field_Dimensions = new

	Schema_OleDb__Descr(OleDbSchemaGuid.IBProvider_Field_Dimensions
	  , "IBProvider_Field_Dimensions"
	);

}//end class


}//end namespace fendevio.data.oledb.core.schema.oledb
