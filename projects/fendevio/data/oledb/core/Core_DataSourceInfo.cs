using System;
using System.Data.Common;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using fendevio.data.oledb.core.engines.dbms;
using fendevio.data.oledb.core.engines.oledb;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core;

/// <summary>
/// Structure that stores data source info that is returned by IDBProperties::GetPropertyInfo
/// (here we store only used properties).
/// </summary>
internal sealed class Core_DataSourceInfo
{
	// data, public data and methods ...

	// helper structure provides null semantics for specific data types
	
	private Structure_ValueWithNull<string> m_DBMS_Name;
	/// <summary>
	/// Each field keeps "not supported or unset" apart from an actual value, so an empty string
	/// from a provider is not mixed up with a missing property.
	/// </summary>
	private Structure_ValueWithNull<string> m_DBMS_Version;
	private Structure_ValueWithNull<string> m_OLEDB_Provider_FriendlyName;
	private Structure_ValueWithNull<string> m_OLEDB_Provider_Version;
	private Structure_ValueWithNull<string> m_OLEDB_Provider_FileName;
	private GroupByBehavior m_GroupByBehavior;
	private Structure_ValueWithNull<bool> m_OrderByColumnsInSelect;
	private IdentifierCase m_IdentifierCase;
	private IdentifierCase m_QuotedIdentifierCase;

	// const ...

	private static readonly TDBPropertyID[] sm_PropIDs = { 
		/*DBMS_Name*/ Core_OleDbPropID.Info.DBMS_Name,
		/*DBMS_Version*/ Core_OleDbPropID.Info.DBMS_Version,
		/*GroupBy*/ Core_OleDbPropID.Info.GroupBy,
		/*OrderByColumnsInSelect*/ Core_OleDbPropID.Info.OrderByColumnsInSelect,
		/*IdentifierCase*/ Core_OleDbPropID.Info.IdentifierCase,
		/*QuotedIdentifierCase*/ Core_OleDbPropID.Info.QuotedIdentifierCase,
		/*OLEDB_Provider_FriendlyName*/ Core_OleDbPropID.Info.OLEDB_Provider_FriendlyName,
		/*OLEDB_Provider_Version*/ Core_OleDbPropID.Info.OLEDB_Provider_Version,
		/*OLEDB_Provider_FileName*/ Core_OleDbPropID.Info.OLEDB_Provider_FileName
	};

	/// <summary>
	/// These indices must match the order of sm_PropIDs exactly; Create reads raw_props by index,
	/// and reordering one list without the other mixes up values.
	/// </summary>
	private const int c_prop_idx__DBMS_Name=0;
	private const int c_prop_idx__DBMS_Version=1;
	private const int c_prop_idx__GroupBy=2;
	private const int c_prop_idx__OrderByColumnsInSelect=3;
	private const int c_prop_idx__IdentifierCase=4;
	private const int c_prop_idx__QuotedIdentifierCase=5;
	private const int c_prop_idx__OLEDB_Provider_FriendlyName=6;
	private const int c_prop_idx__OLEDB_Provider_Version=7;
	private const int c_prop_idx__OLEDB_Provider_FileName=8;

	// con-/destructors ...

	private Core_DataSourceInfo() 
	{ } // Core_DataSourceInfo

	/// <summary>
	/// Factory method that creates Core_DataSourceInfo object - by calling OLEDB provider service.
	/// </summary>
	/// <param name="comApiProvider"> COM API to access data provider service with </param>
	public static Core_DataSourceInfo Create(OleDbConnection ownerConnection, IComApiProvider comApiProvider, IDBProperties pIDBProperties)
	{
		// Filled inside the using block and read after it, once the COM buffers have been
		// released.
		IList<TDBProperty> raw_props=null;
		using (TDBPropIDSet_Buffer prop_ids_set=TDBPropIDSet_Buffer.Create(sm_PropIDs))
		using (t_com_call_ctx_std call_ctx=new t_com_call_ctx_std(comApiProvider))
		using (TDBPropertySet_Buffer propset_buf=TDBPropertySet_Buffer.Create(call_ctx, pIDBProperties, prop_ids_set)) 
		{
			// Provider errors are turned into an exception here; only a failing code is raised, so
			// warnings with partial results still go on to read the values.
			OleDbException e=OleDbConnection.Dangerous__ProcessResult(call_ctx, ownerConnection, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_data_source_information_props__by_reason_1);
			if (e!=null && e.ErrorCode.oledb_failed())
				e.raise();
			// Values are copied out before the buffers are disposed at the end of the using block.
			raw_props=propset_buf.GetValues();
		}
		// The provider must return exactly one entry per requested ID; a different count is an
		// internal error, not a provider quirk.
		if (raw_props.Count!=sm_PropIDs.Length)
			ThrowBugCheck.ReadPropValues__GetWrongCount(ErrSourceID.Core_DataSourceInfo, sm_PropIDs.Length, raw_props.Count);
		for (int i=0, n=raw_props.Count; i!=n; i++)
		{
			TDBProperty p=raw_props[i];
			// Each returned entry must match the requested ID at the same position, which is what
			// makes the index constants below valid.
			if (p.id!=sm_PropIDs[i])
			{
				ThrowBugCheck.ReadPropValue__GetValueWithWrongID(ErrSourceID.Core_DataSourceInfo, sm_PropIDs[i], p.id);
			}
		}

		// The instance is built only after every check has passed, so a partly filled object is
		// never returned.
		Core_DataSourceInfo NewInfo=new Core_DataSourceInfo();
		NewInfo.Helper__Initialize__DBMS_Name(raw_props[c_prop_idx__DBMS_Name]);
		NewInfo.Helper__Initialize__DBMS_Version(raw_props[c_prop_idx__DBMS_Version]);
		NewInfo.Helper__Initialize__GroupBy(raw_props[c_prop_idx__GroupBy]);
		NewInfo.Helper__Initialize__OrderByColumnsInSelect(raw_props[c_prop_idx__OrderByColumnsInSelect]);
		NewInfo.Helper__Initialize__IdentifierCase(raw_props[c_prop_idx__IdentifierCase]);
		NewInfo.Helper__Initialize__QuotedIdentifierCase(raw_props[c_prop_idx__QuotedIdentifierCase]);
		NewInfo.Helper__Initialize__OLEDB_Provider_FriendlyName(raw_props[c_prop_idx__OLEDB_Provider_FriendlyName]);
		NewInfo.Helper__Initialize__OLEDB_Provider_Version(raw_props[c_prop_idx__OLEDB_Provider_Version]);
		NewInfo.Helper__Initialize__OLEDB_Provider_FileName(raw_props[c_prop_idx__OLEDB_Provider_FileName]);
		return NewInfo;
	} // Create

	// getters for some character data of structure as it is (without resolving empty/null issues).
	// note: when property value is empty (as is shown by some providers like Excel), 
	//       the value will be empty string rather than null.
	// intended for debug purpose.

	public Structure_ValueWithNull<string> Get__DBMS_Name_N() 
	{
		return m_DBMS_Name;
	} // Get__DBMS_Name_N

	public Structure_ValueWithNull<string> Get__DBMS_Version_N() 
	{
		return m_DBMS_Version;
	} // Get__DBMS_Version_N

	public Structure_ValueWithNull<string> Get__OLEDB_Provider_FriendlyName_N() 
	{
		return m_OLEDB_Provider_FriendlyName;
	} // Get__OLEDB_Provider_FriendlyName_N

	public Structure_ValueWithNull<string> Get__OLEDB_Provider_FileName_N() 
	{
		return m_OLEDB_Provider_FileName;
	} // Get__OLEDB_Provider_FileName_N

	public Structure_ValueWithNull<string> Get__OLEDB_Provider_Version_N() 
	{
		return m_OLEDB_Provider_Version;
	} // Get__OLEDB_Provider_Version_N

	// getters for other parameters

	public GroupByBehavior Get__GroupByBehavior() 
	{
		return m_GroupByBehavior;
	} // Get__GroupByBehavior

	public Structure_ValueWithNull<bool> Get__OrderByColumnsInSelect_N() 
	{
		return m_OrderByColumnsInSelect;
	} // Get__OrderByColumnsInSelect_N

	public IdentifierCase Get__IdentifierCase() 
	{
		return m_IdentifierCase;
	} // Get__IdentifierCase

	public IdentifierCase Get__QuotedIdentifierCase() 
	{
		return m_QuotedIdentifierCase;
	} // Get__QuotedIdentifierCase

	// getters that resolve empty/null issues ...

	public string Get2__DBMS_Name() 
	{
		// Not supported, null and empty are all reported as the unknown DBMS ID, so callers need
		// just one comparison.
		if (m_DBMS_Name.IsNull)
			return DBMS__ID.Unknown;
		if (m_DBMS_Name.Value==null)
			return DBMS__ID.Unknown;
		if (m_DBMS_Name.Value.Length==0)
			return DBMS__ID.Unknown;
		return m_DBMS_Name.Value;
	} // Get2__DBMS_Name

	public string Get2__OLEDB_Provider_FriendlyName() 
	{
		// Same reduction as for the DBMS name: not supported, null and empty all give the unknown
		// provider ID.
		if (m_OLEDB_Provider_FriendlyName.IsNull)
			return OLEDB__ID.Unknown;
		if (m_OLEDB_Provider_FriendlyName.Value==null)
			return OLEDB__ID.Unknown;
		if (m_OLEDB_Provider_FriendlyName.Value.Length==0)
			return OLEDB__ID.Unknown;
		return m_OLEDB_Provider_FriendlyName.Value;
	} // Get2__OLEDB_Provider_FriendlyName

	// methods ...

	private void Helper__Initialize__DBMS_Name(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Str(Property, "DBMS Name", ref m_DBMS_Name);
	} // Helper__Initialize__DBMS_Name

	private void Helper__Initialize__DBMS_Version(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Str(Property, "DBMS Version", ref m_DBMS_Version);
	} // Helper__Initialize__DBMS_Version

	private void Helper__Initialize__GroupBy(TDBProperty Property)
	{
		// GROUP BY Support
		//   DBPROPVAL__GROUPBY_NOT_SUPPORTED
		//   DBPROPVAL__GROUPBY_UNRELATED
		//   DBPROPVAL__GROUPBY_EQUALS_SELECT
		//   DBPROPVAL__GROUPBY_CONTAINS_SELECT
		try 
		{
			// Starts as Unknown so that an unsupported property or an unlisted value leaves a
			// defined result.
			m_GroupByBehavior=GroupByBehavior.Unknown;
			if (!Core_DataSourceInfoHelper.CheckProperty(Property))
				return;
			switch ((DBPROPVAL__GROUPBY)(Property.value))
			{
			// Values that have no GroupByBehavior match fall through and leave Unknown.
			// OLE DB defines no DBPROPVAL_GB_ADD_COLUMN; the value falls to default like the others.
			//case DBPROPVAL__GROUPBY.DBPROPVAL_GB_ADD_COLUMN: // just to see the value in debug
			//	break;
			case DBPROPVAL__GROUPBY.DBPROPVAL_GB_COLLATE: // just to see the value in debug
				break;
			case DBPROPVAL__GROUPBY.DBPROPVAL_GB_CONTAINS_SELECT: // The column either contains or exactly matches the GROUP BY clause expressions
				m_GroupByBehavior=GroupByBehavior.MustContainAll;
				break;
			case DBPROPVAL__GROUPBY.DBPROPVAL_GB_EQUALS_SELECT: // The column exactly matches the GROUP BY clause
				m_GroupByBehavior=GroupByBehavior.ExactMatch;
				break;
			case DBPROPVAL__GROUPBY.DBPROPVAL_GB_NOT_SUPPORTED: 
				m_GroupByBehavior=GroupByBehavior.NotSupported;
				break;
			case DBPROPVAL__GROUPBY.DBPROPVAL_GB_NO_RELATION:
				m_GroupByBehavior=GroupByBehavior.Unrelated;
				break;
			default: break;
			}
		}
		catch (Exception ex) 
		{
			// Any failure, including a bad cast of the value, is wrapped with the property's
			// display name so the message says which property failed.
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push("GROUP BY Support").raise();
		} // catch
	} // Helper__Initialize__GroupBy

	private void Helper__Initialize__OrderByColumnsInSelect(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Bool(Property, "ORDER BY Columns in Select List", ref m_OrderByColumnsInSelect);
	} // Helper__Initialize__OrderByColumnsInSelect

	private void Helper__Initialize__IdentifierCase(TDBProperty Property)
	{
		Helper__SetValue_IdentifierCase(Property, "Identifier Case Sensitivity", ref m_IdentifierCase);
	} // Helper__Initialize__IdentifierCase

	private void Helper__Initialize__QuotedIdentifierCase(TDBProperty Property)
	{
		Helper__SetValue_IdentifierCase(Property, "Quoted Identifier Sensitivity", ref m_QuotedIdentifierCase);
	} // Helper__Initialize__QuotedIdentifierCase

	private void Helper__Initialize__OLEDB_Provider_FriendlyName(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Str(Property, "Provider Friendly Name", ref m_OLEDB_Provider_FriendlyName);
	} // Helper__Initialize__OLEDB_Provider_FriendlyName

	private void Helper__Initialize__OLEDB_Provider_Version(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Str(Property, "Provider Version", ref m_OLEDB_Provider_Version);
	} // Helper__Initialize__OLEDB_Provider_Version

	private void Helper__Initialize__OLEDB_Provider_FileName(TDBProperty Property)
	{
		Core_DataSourceInfoHelper.SetValue_Str(Property, "Provider FileName", ref m_OLEDB_Provider_FileName);
	} // Helper__Initialize__OLEDB_Provider_FileName

	private static void Helper__SetValue_IdentifierCase(TDBProperty Property, string PropertyName, ref IdentifierCase Target)
	{
		// Quoted Identifier Sensitivity
		//   DBPROPVAL__IDENTIFIERCASE.DBPROPVAL__IDENTIFIERCASE__INSENSITIVE
		//   DBPROPVAL__IDENTIFIERCASE.DBPROPVAL__IDENTIFIERCASE__SENSITIVE
		//   DBPROPVAL__IDENTIFIERCASE.DBPROPVAL__IDENTIFIERCASE__LOWER
		//   DBPROPVAL__IDENTIFIERCASE.DBPROPVAL__IDENTIFIERCASE__UPPER
		try 
		{
			// Starts as Unknown; an unsupported status or an unlisted value keeps it.
			Target=IdentifierCase.Unknown;
			if (!Core_DataSourceInfoHelper.CheckProperty(Property))
				return;
			switch ((DBPROPVAL__IDENTIFIERCASE)(Property.value))
			{
			// Upper and lower case folding both treat identifiers that differ only in case as
			// equal, so they map to Insensitive together with the plain insensitive value.
			case DBPROPVAL__IDENTIFIERCASE.DBPROPVAL_IC_UPPER:
			case DBPROPVAL__IDENTIFIERCASE.DBPROPVAL_IC_LOWER:
			case DBPROPVAL__IDENTIFIERCASE.DBPROPVAL_IC_INSENSITIVE: Target=IdentifierCase.Insensitive; break;
			case DBPROPVAL__IDENTIFIERCASE.DBPROPVAL_IC_SENSITIVE: Target=IdentifierCase.Sensitive; break;
			}
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // Helper__SetValue_IdentifierCase

} // class Core_DataSourceInfo

/// <summary>
/// Helper class. It simplifies access to the data source info (TDBProperty) values:
/// (1) checks status value, 
/// (2) manages "empty/null" issues, and 
/// (3) stores given value.
/// </summary>
internal static class Core_DataSourceInfoHelper
{
	// public methods ...

	/// <summary>
	/// Method will act as follows:
	/// (1) check Property.status value and stores its value or null if property is not supported or just null
	/// (2) stores Property.value into Target
	/// Method intended for optional properties.
	/// </summary>
	public static /*undoc*/ void SetValue_Str(TDBProperty Property, string PropertyName, ref Structure_ValueWithNull<string> Target)
	{
		try 
		{
			if (!CheckProperty(Property))
			{ // not supported or not set
				// A not-supported property clears the target to null instead of keeping an earlier
				// value.
				Target.Reset();
				return;
			}
			// Any value type is turned into text with the invariant culture, so numeric values do
			// not depend on the thread's culture.
			string v=Convert.ToString(Property.value, CultureInfo.InvariantCulture);
			Target.SetValue(v);
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetValue_Str

	/// <summary>
	/// Method will act as follows:
	/// (1) check Property.status value and will raise an exception if property is not supported or if its value is NULL
	/// (2) stores Property.value into Target
	/// Method intended for required properties.
	/// </summary>
	public static /*undoc*/ void SetReqValue_Str(TDBProperty Property, string PropertyName, ref string Target)
	{
		try 
		{
			// Any status other than OK throws, so the conversion below runs only on a supported
			// property.
			Core_DataSourceInfoHelper.CheckReqProperty(Property);
			Target=Convert.ToString(Property.value, CultureInfo.InvariantCulture);
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetReqValue_Str

	/// <summary>
	/// Method will act as follows:
	/// (1) check Property.status value and stores its value or null if property is not supported or just null
	/// (2) stores Property.value into Target
	/// Method intended for optional properties.
	/// </summary>
	public static /*undoc*/ void SetValue_Int32(TDBProperty Property, string PropertyName, ref Structure_ValueWithNull<int> Target)
	{
		try 
		{
			if (!CheckProperty(Property))
			{ // not supported or not set
				Target.Reset();
				return;
			}
			// A direct unboxing cast: a value of another numeric type or a null value throws and
			// is reported under the property name.
			int v=(int)(Property.value);
			Target.SetValue(v);
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetValue_Int32

	/// <summary>
	/// Method will act as follows:
	/// (1) check Property.status value and will raise an exception if property is not supported
	/// (2) stores Property.value into Target
	/// Method intended for formal required properties (when value of Target will be null or empty, those properties are ignored at upper level).
	/// </summary>
	public static /*undoc*/ void SetReqValue_Int32(TDBProperty Property, string PropertyName, ref int Target)
	{
		try 
		{
			Core_DataSourceInfoHelper.CheckReqProperty(Property);
			Target=(int)(Property.value);
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetReqValue_Int32

	/// <summary>
	/// Method will act as follows:
	/// (1) check Property.status value and will raise an exception if property is not supported
	/// (2) stores Property.value into Target (considers actual null value if its data type allows it)
	/// Method intended for required properties.
	/// </summary>
	public static /*undoc*/ void SetReqValue_Int32_N(TDBProperty Property, string PropertyName, ref Structure_ValueWithNull<int> Target)
	{
		try 
		{
			Core_DataSourceInfoHelper.CheckReqProperty(Property);
			// Status OK with a null value is a valid null here and clears the target instead of
			// failing the cast.
			if (Property.value==null)
				Target.Reset();
			else 
			{
				int v=(int)(Property.value);
				Target.SetValue(v);
			}
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetReqValue_Int32_N

	/// <summary>
	/// Method will act as following:
	/// (1) check Property.status value and stores its value or null if property is not supported or just null
	/// (2) stores Property.value into Target
	/// Method intended for optional properties.
	/// </summary>
	public static /*undoc*/ void SetValue_Bool(TDBProperty Property, string PropertyName, ref Structure_ValueWithNull<bool> Target)
	{
		try 
		{
			if (!CheckProperty(Property))
			{ // not supported or not set
				Target.Reset();
				return;
			}
			// Unboxing cast; a value that is not a boxed bool throws and is wrapped with the
			// property name.
			bool v=(bool)(Property.value);
			Target.SetValue(v);
		}
		catch (Exception ex) 
		{
			OleDbException e=new OleDbException(ex);
			e.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.cn_err__failed_to_read_prop_from_data_source_1);
			e.push(PropertyName).raise();
		} // catch
	} // SetValue_Bool

	/// <summary>
	/// Method checks Property.status value of given Source.
	/// Returns true if given property may be used. 
	/// Returns false if stored value must be interpreted as null and no additional action is required.
	/// Raises exception if property has important status like "not-read" (happens when value_type not supported).
	/// </summary>
	public static /*undoc*/ bool CheckProperty(TDBProperty Property)
	{
		switch (Property.status)
		{
		case DBPROPSTATUS.DBPROPSTATUS_OK: return true;

		// Not supported and not set are the only non-OK statuses taken as null; every other status
		// raises an error.
		case DBPROPSTATUS.DBPROPSTATUS_NOTSUPPORTED: // no data will be read, caller must call Reset() to treat as null value
		case DBPROPSTATUS.DBPROPSTATUS_NOTSET: break; // no data will be read, caller must call Reset() to treat as null value

		case DBPROPSTATUS.DBPROPSTATUS_BADVALUE: // !!
		case DBPROPSTATUS.DBPROPSTATUS_BADCOLUMN: // !!
		case DBPROPSTATUS.DBPROPSTATUS_NOTALLSETTABLE: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_NOTSETTABLE: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_CONFLICTING: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_NOTAVAILABLE: // unexpected
			/*I*/ ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, Property.id, Property.status);
			break; // not reachable

		default: 
			/*I*/ ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, Property.id, Property.status);
			break; // not reachable
		} // switch
		// Reached only for not supported or not set, because every other non-OK branch throws.
		return false;
	} // CheckProperty

	/// <summary>
	/// Method checks Property.status value of input TDBProperty object.
	/// Raises exception if property value may not be used; interprets like status errors and null values of required property.
	/// </summary>
	public static /*undoc*/ void CheckReqProperty(TDBProperty Property)
	{
		switch (Property.status)
		{
		case DBPROPSTATUS.DBPROPSTATUS_OK: return;

		// For required properties, not supported is an error, unlike CheckProperty where it means
		// null.
		case DBPROPSTATUS.DBPROPSTATUS_NOTSUPPORTED: // unexpected
			/*I*/ ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, Property.id, Property.status);
			break; // not reachable

		case DBPROPSTATUS.DBPROPSTATUS_BADVALUE: // !!
		case DBPROPSTATUS.DBPROPSTATUS_BADCOLUMN: // !!
		case DBPROPSTATUS.DBPROPSTATUS_NOTALLSETTABLE: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_NOTSETTABLE: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_CONFLICTING: // unexpected
		case DBPROPSTATUS.DBPROPSTATUS_NOTAVAILABLE: // unexpected
			/*I*/ ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, Property.id, Property.status);
			break; // not reachable

		default: 
			/*I*/ ThrowError.FailedToReadOleDbPropValue(ErrSourceID.OleDbConnection, Property.id, Property.status);
			break; // not reachable
		} // switch
	} // CheckReqProperty

} // Core_DataSourceInfoHelper
