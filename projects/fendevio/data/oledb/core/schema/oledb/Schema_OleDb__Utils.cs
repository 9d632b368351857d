/*
 * Backs OLE DB schema queries. GetSchemaName maps a schema GUID to its name by binary search over
 * a table sorted by GUID. GetRestrictionValue__Guid pulls a GUID-typed restriction from the
 * caller's array, admitting only null, DBNull or a boxed Guid, which are exactly the cases the
 * cast in TestRestrictionValue handles. Any other type becomes an E_INVALIDARG error that names
 * the schema, the index, the restriction and the offending type.
 */
using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.lib.oledb;

using fendevio.data.oledb.structure;


namespace fendevio.data.oledb.core.schema.oledb
{

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 1591



internal static class Schema_OleDb__Utils
{

public static string GetSchemaName(System.Guid SchemaID)
{
// LowerSearch compares descriptors against the key through the comparer's mixed overloads; a true
// result means position indexes a descriptor with an equal ID.
SearchResult<int> search_result = LowerSearch.Exec(sm_SchemaTableDescrs_SortByID
    , SchemaID, sm_SchemaTableDescrs_LessByID
    );
if (search_result.result)
	return sm_SchemaTableDescrs_SortByID[search_result.position].Name;

// An unknown schema falls back to its GUID in hyphenated "D" form wrapped in braces, for example
// {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}, formatted with the invariant culture.
return "{"+SchemaID.ToString("D", System.Globalization.CultureInfo.InvariantCulture)+"}";
}


public static object? GetRestrictionValue__Guid(object?[]? restrictions
    , uint restrictionIndex, string schemaName, string restrictionName)
{
var restrictionValue = Structure_ArrayUtils.Safe__GetItem(restrictions, restrictionIndex);
// A null item means no filter at this position; returning null makes TestRestrictionValue accept
// every row.
if (restrictionValue == null)
    return null;

// DBNull passes through unchanged, and TestRestrictionValue then rejects every row.
if (restrictionValue is System.DBNull)
    return restrictionValue;

// The runtime type must be exactly System.Guid; a string holding a GUID, or any other type, is
// rejected rather than converted.
if (Structure_TypeCache.TypeOf__System_Guid.Equals(restrictionValue.GetType()))
    return restrictionValue;

Helper__ThrowArgValue__BadRestrictionValueType(schemaName, restrictionIndex
    , restrictionName, restrictionValue
    );
return null;
}

public static bool TestRestrictionValue(System.Guid columnValue
    , object? restrictionValue)
{
if (restrictionValue == null)
    return true;

if (restrictionValue is System.DBNull)
    return false;

// Any value other than null, DBNull or a boxed Guid throws InvalidCastException here, so callers
// should pass what GetRestrictionValue__Guid returned.
var valueAsGuid = (System.Guid)restrictionValue;
return columnValue == valueAsGuid;
}


private static void Helper__ThrowArgValue__BadRestrictionValueType(string schemaName
    , uint restrictionIndex, string restrictionName, object restrictionValue
    )
{
var error_record = new Core_ExceptionRecord(HResultCode.E_INVALIDARG

    , ErrSourceID.OleDbConnection
    , ErrMessageID.cn_err__invalid_restr_value_type_for_oledb_schema_4
    );
error_record.push(schemaName).push(restrictionIndex).push(restrictionName)
    .push(restrictionValue.GetType().FullName
    );
ThrowSysError.invalid_arg(error_record, "restrictions");
}

//------------------------------------------------------------------------------

private static readonly tagOleDbSchemaTableDescr_LessByID sm_SchemaTableDescrs_LessByID
	= new tagOleDbSchemaTableDescr_LessByID();

/// <summary>
/// Provides both argument orders plus descriptor-to-descriptor and GUID-to-GUID forms, so the
/// search can compare in either direction; every form reduces to Guid.CompareTo.
/// </summary>
sealed class tagOleDbSchemaTableDescr_LessByID : ILess2<Schema_OleDb__Descr, System.Guid>
{
    public bool is_less(Schema_OleDb__Descr descr, System.Guid id)
        { return is_less(descr.ID, id); }

    public bool is_less(System.Guid id, Schema_OleDb__Descr descr)
        { return is_less(id, descr.ID); }

    public bool is_less(Schema_OleDb__Descr descr1, Schema_OleDb__Descr descr2)
        { return is_less(descr1.ID, descr2.ID); }

    public bool is_less(System.Guid id1, System.Guid id2)
        { return id1.CompareTo(id2) < 0; }
}//end class


/// <summary>
/// Built once during static initialization, it holds all 38 descriptors from Schema_OleDb__Descrs.
/// An entry placed out of ascending-ID order can make lookups miss and fall back to the braced
/// form.
/// </summary>
private static readonly Schema_OleDb__Descr[]
    sm_SchemaTableDescrs_SortByID = Helper__CreateSchemaTableDescrs_SortByID();


private static Schema_OleDb__Descr[] Helper__CreateSchemaTableDescrs_SortByID()
{
// Note: This must be sorted by ID in increasing order (i.e. ascending),
//       In C# these IDs are unsignded.

return new Schema_OleDb__Descr[]
    { Schema_OleDb__Descrs.IBProvider_Field_Dimensions 

    , Schema_OleDb__Descrs.Assertions
    , Schema_OleDb__Descrs.Catalogs
    , Schema_OleDb__Descrs.Character_Sets
    , Schema_OleDb__Descrs.Collations
    , Schema_OleDb__Descrs.Columns
    , Schema_OleDb__Descrs.Check_Constraints
    , Schema_OleDb__Descrs.Constraint_Column_Usage
    , Schema_OleDb__Descrs.Constraint_Table_Usage
    , Schema_OleDb__Descrs.Key_Column_Usage
    , Schema_OleDb__Descrs.Referential_Constraints
    , Schema_OleDb__Descrs.Table_Constraints
    , Schema_OleDb__Descrs.Column_Domain_Usage
    , Schema_OleDb__Descrs.Indexes
    , Schema_OleDb__Descrs.Column_Privileges
    , Schema_OleDb__Descrs.Table_Privileges
    , Schema_OleDb__Descrs.Usage_Privileges
    , Schema_OleDb__Descrs.Procedures
    , Schema_OleDb__Descrs.Schemata
    , Schema_OleDb__Descrs.Sql_Languages
    , Schema_OleDb__Descrs.Statistics
    , Schema_OleDb__Descrs.Tables
    , Schema_OleDb__Descrs.Translations
    , Schema_OleDb__Descrs.Provider_Types
    , Schema_OleDb__Descrs.Views
    , Schema_OleDb__Descrs.View_Column_Usage
    , Schema_OleDb__Descrs.View_Table_Usage
    , Schema_OleDb__Descrs.Procedure_Parameters
    , Schema_OleDb__Descrs.Foreign_Keys
    , Schema_OleDb__Descrs.Primary_Keys
    , Schema_OleDb__Descrs.Procedure_Columns
    , Schema_OleDb__Descrs.Tables_Info
    , Schema_OleDb__Descrs.Trustee
    , Schema_OleDb__Descrs.Table_Statistics
    , Schema_OleDb__Descrs.Check_Constraints_By_Table
    , Schema_OleDb__Descrs.SchemaGuids
    , Schema_OleDb__Descrs.DbInfoKeywords
    , Schema_OleDb__Descrs.DbInfoLiterals
    };
}



}//end class


}//end namespace fendevio.data.oledb.core.schema.oledb
