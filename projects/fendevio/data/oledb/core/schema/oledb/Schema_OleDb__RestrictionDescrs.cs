/*
 * Lists, for each OLE DB schema that accepts filtering, the restrictions it takes in positional
 * order, each naming the rowset column it filters. Each entry also records whether that column is
 * an identifier part. Catalog, schema and object-name columns are mostly marked true, while type
 * filters and the index and key schemas are marked false. Each array is referenced by exactly one
 * descriptor in Schema_OleDb__Descrs, so reordering entries changes which position filters which
 * column.
 */
namespace fendevio.data.oledb.core.schema.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal static class Schema_OleDb__RestrictionDescrs
{

/// <summary>
/// Holds a single restriction on the Schema column, counted as an identifier part.
/// Schema_OleDb__Supports gives this schema a one-bit mask to match.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	SchemaGuids = { new Schema_OleDb__RestrictionDescr(true
		  , Schema_OleDb__Names.SchemaGuids.Columns.Schema
		  )
		};

/// <summary>
/// Holds a single restriction, CATALOG_NAME, marked as an identifier part.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Catalogs = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.CATALOGS.Columns.CATALOG_NAME
		    )
		};

/// <summary>
/// Catalog, schema and collation name are all marked false, unlike the same three-part shape in
/// Character_Sets.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Collations = 
		{ new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.COLLATIONS.Columns.COLLATION_NAME 
		    )
		};

/// <summary>
/// Catalog, schema and name of the character set, each marked as an identifier part.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Character_Sets = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.CHARACTER_SETS.Columns.CHARACTER_SET_NAME 
		    )
		};

/// <summary>
/// Three identifier parts, then TABLE_TYPE, which filters the kind of table rather than naming it
/// and is therefore marked false.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Tables = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES.Columns.TABLE_NAME  
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.TABLES.Columns.TABLE_TYPE  
		    )
		};

/// <summary>
/// Same positions and flags as Tables, but bound to the TABLES_INFO column names.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Tables_Info = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.TABLES_INFO.Columns.TABLE_TYPE  
		    )
		};

/// <summary>
/// Holds only the three identifier parts; unlike Tables, there is no fourth type restriction.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Views = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.VIEWS.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.VIEWS.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.VIEWS.Columns.TABLE_NAME
		    )
		};

/// <summary>
/// Table catalog, schema and name, followed by COLUMN_NAME; all four count as identifier parts.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Columns = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.COLUMNS.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.COLUMNS.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.COLUMNS.Columns.TABLE_NAME 
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.COLUMNS.Columns.COLUMN_NAME 
		    )
		};

/// <summary>
/// Three identifier parts, then PROCEDURE_TYPE, marked false just like TABLE_TYPE.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Procedures = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.PROCEDURES.Columns.PROCEDURE_TYPE
		    )
		};

/// <summary>
/// Procedure catalog, schema and name, then PARAMETER_NAME as a fourth identifier part.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Procedure_Parameters = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PROCEDURE_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_PARAMETERS.Columns.PARAMETER_NAME
		    )
		};

/// <summary>
/// Same shape as Procedure_Parameters, but the fourth position filters COLUMN_NAME.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Procedure_Columns = 
		{ new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.PROCEDURE_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(true
		    , Schema_OleDb__Names.PROCEDURE_COLUMNS.Columns.COLUMN_NAME
		    )
		};

/// <summary>
/// Holds five restrictions, none marked as identifier parts. TABLE_NAME sits last, after INDEX_NAME
/// and TYPE, so a table-name filter goes in the fifth position, not the third as in Tables.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Indexes = 						
		{ new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.INDEXES.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.INDEXES.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.INDEXES.Columns.INDEX_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.INDEXES.Columns.TYPE
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.INDEXES.Columns.TABLE_NAME
		    )
		};

/// <summary>
/// Table catalog, schema and name, all marked false, unlike the same three columns in Tables.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Primary_Keys = 						
		{ new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.PRIMARY_KEYS.Columns.TABLE_NAME
		    )
		};

/// <summary>
/// Holds six restrictions, all marked false. The primary-key table's catalog, schema and name come
/// first, then the same three for the foreign-key table.
/// </summary>
public static readonly Schema_OleDb__RestrictionDescr[]
	Foreign_Keys = 						
		{ new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.PK_TABLE_NAME
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_CATALOG
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_SCHEMA
		    )
		, new Schema_OleDb__RestrictionDescr(false
		    , Schema_OleDb__Names.FOREIGN_KEYS.Columns.FK_TABLE_NAME
		    )
		};


}//end class


}//end namespace fendevio.data.oledb.core.schema.oledb
