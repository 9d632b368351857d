/*
 * Serves a metadata collection directly from the provider's OLE DB schema rowset. Caller
 * restriction values arrive packed in order and are spread across the rowset's restriction slots
 * by the RestrictionSupport bit mask the provider reports for that schema; unsupported slots stay
 * null. For the Procedures and Indexes rowsets, slot 3 is then converted from a name or numeric
 * string into a typed value. The prepared array and the schema GUID go to the connection, which
 * builds the resulting table.
 */
using fendevio.data.oledb.structure;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Data;

namespace fendevio.data.oledb.core.schema.std.builders
{
	static class Schema_Std__Builder__FromProvider
	{
		//
		static readonly Pair_s<String, Int16>[] sm_RestrictionValueMap_ProcedureTypes;
		static readonly Pair_s<String, DBPROPVAL__INDEXTYPE>[] sm_RestrictionValueMap_IndexTypes;
		//
		static Schema_Std__Builder__FromProvider()
		{
			// Each map accepts two spellings per value: the decimal text of the numeric constant
			// (format "D") and the constant's symbolic name. Matching uses string inequality,
			// which is exact and case-sensitive, so a lowercase name does not match.
			sm_RestrictionValueMap_ProcedureTypes = new Pair_s<String, Int16>[]
			{
				new Pair_s<String, Int16>(((Int16)DB_PROCEDURE.UNKNOWN).ToString("D"), (Int16)DB_PROCEDURE.UNKNOWN),
				new Pair_s<String, Int16>(((Int16)DB_PROCEDURE.PROCEDURE).ToString("D"), (Int16)DB_PROCEDURE.PROCEDURE),
				new Pair_s<String, Int16>(((Int16)DB_PROCEDURE.FUNCTION).ToString("D"), (Int16)DB_PROCEDURE.FUNCTION),
				new Pair_s<String, Int16>("DB_PT_UNKNOWN"       , (Int16)DB_PROCEDURE.UNKNOWN),
				new Pair_s<String, Int16>("DB_PT_PROCEDURE"     , (Int16)DB_PROCEDURE.PROCEDURE),
				new Pair_s<String, Int16>("DB_PT_FUNCTION"      , (Int16)DB_PROCEDURE.FUNCTION),
			};
			sm_RestrictionValueMap_IndexTypes = new Pair_s<String, DBPROPVAL__INDEXTYPE>[]
			{
				new Pair_s<String, DBPROPVAL__INDEXTYPE>(DBPROPVAL__INDEXTYPE.BTREE.ToString("D"), DBPROPVAL__INDEXTYPE.BTREE),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>(DBPROPVAL__INDEXTYPE.HASH.ToString("D"), DBPROPVAL__INDEXTYPE.HASH),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>(DBPROPVAL__INDEXTYPE.CONTENT.ToString("D"), DBPROPVAL__INDEXTYPE.CONTENT),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>(DBPROPVAL__INDEXTYPE.OTHER.ToString("D"), DBPROPVAL__INDEXTYPE.OTHER),
				//
				new Pair_s<String, DBPROPVAL__INDEXTYPE>("DBPROPVAL_IT_BTREE", DBPROPVAL__INDEXTYPE.BTREE),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>("DBPROPVAL_IT_HASH", DBPROPVAL__INDEXTYPE.HASH),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>("DBPROPVAL_IT_CONTENT", DBPROPVAL__INDEXTYPE.CONTENT),
				new Pair_s<String, DBPROPVAL__INDEXTYPE>("DBPROPVAL_IT_OTHER", DBPROPVAL__INDEXTYPE.OTHER),
			};
		}
		//
		public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			// Restriction values are placed and converted before the rowset is requested from the
			// connection.
			Object[] restrictionValuesForSchemaRowset = Helper__PrepareRestrictions(ownerConnection, coreConnection, MetaDataCollectionDescr, restrictionValues);
			return coreConnection.Dangerous__BuildOleDbSchema__FromProvider__Impl(ownerConnection, MetaDataCollectionDescr.OleDbSchemaID, restrictionValuesForSchemaRowset, MetaDataCollectionDescr.Name);
		}
		//
		static Object[] Helper__PrepareRestrictions(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			// A null or empty restriction array passes null onward instead of an empty array.
			if(Structure_ArrayUtils.IsNullOrEmpty(restrictionValues)) { return null; }
			// The support record gives the bit mask of restrictions the provider accepts for this
			// rowset.
			TDBSchemaSupport schemaSupport = coreConnection.Dangerous__GetSchemaGuids(ownerConnection).Find(MetaDataCollectionDescr.OleDbSchemaID);
			int countOfRestrictionsToApply = 0;
			{
				// The slot count is the position of the highest set bit plus one, found by
				// shifting the mask right until it is zero. For example, a mask of 0b1010 takes
				// four shifts and gives four slots, while a mask of 0 gives an empty array.
				for(UInt32 restrictionSupport = schemaSupport.RestrictionSupport; restrictionSupport != 0; restrictionSupport >>= 1)
				{
					countOfRestrictionsToApply++;
				}
			}
			Object[] restrictionValuesPreparedForSchemaRowset = new Object[countOfRestrictionsToApply];
			{
				UInt32 checkFlag = 0x01;
				// Caller values are packed densely, and each one goes to the next slot whose bit
				// is set in RestrictionSupport. Unsupported slots stay null. With mask 0b101 and
				// values {a,b}, the result is {a,null,b}. The loop stops once all caller values
				// are placed or the array is full, so values beyond the set bits are not placed.
				for(int sourcePosition = 0, destinationPosition = 0, endPosition = restrictionValues.Length; sourcePosition != endPosition && destinationPosition != countOfRestrictionsToApply; destinationPosition++)
				{
					// Bit n of the mask decides whether destination slot n takes the next caller
					// value.
					if((schemaSupport.RestrictionSupport & checkFlag) != 0)
					{
						restrictionValuesPreparedForSchemaRowset[destinationPosition] = restrictionValues[sourcePosition];
						sourcePosition++;
					}
					// The flag moves on for every slot, placed or not, so it always tests the bit
					// of the current destinationPosition.
					checkFlag <<= 1;
				}
			}
			//
			if(MetaDataCollectionDescr.OleDbSchemaID == OleDbSchemaGuid.Procedures) { Helper__PrepareRestrictions__Procedures(restrictionValuesPreparedForSchemaRowset); }
			else if(MetaDataCollectionDescr.OleDbSchemaID == OleDbSchemaGuid.Indexes) { Helper__PrepareRestrictions__Indexes(restrictionValuesPreparedForSchemaRowset); }
			//
			return restrictionValuesPreparedForSchemaRowset;
		}
		static void Helper__PrepareRestrictions__Procedures(Object[] restrictions)
		{
			Helper__PrepareRestrictions__Procedures__PROCEDURE_TYPE(restrictions);
		}
		/// <summary>
		/// PROCEDURE_TYPE is slot 3 of the prepared array, so the position counts rowset slots, not
		/// caller values; arrays of three or fewer slots are left alone. Null and Int16 values pass
		/// through unchanged, and a matching string is replaced by the Int16 from the map. An
		/// unmatched string is reported as an invalid value, and any other type is reported as an
		/// invalid value type.
		/// </summary>
		static void Helper__PrepareRestrictions__Procedures__PROCEDURE_TYPE(Object[] restrictions)
		{
			if(restrictions.Length <= 3) { return; }
			Object objValueRestriction = restrictions[3];
			if(objValueRestriction == null) { return; }
			Type datatype = objValueRestriction.GetType();
			if(datatype.Equals(Structure_TypeCache.TypeOf__System_Int16)) { return; }
			else if(datatype.Equals(Structure_TypeCache.TypeOf__System_String))
			{
				String strRestrictionValue = (String)objValueRestriction;
				for(int i = 0, iEnd = sm_RestrictionValueMap_ProcedureTypes.Length; i != iEnd; i++)
				{
					if(sm_RestrictionValueMap_ProcedureTypes[i].first != strRestrictionValue) { continue; }
					restrictions[3] = sm_RestrictionValueMap_ProcedureTypes[i].second;
					return;
				}
				ThrowError.ArgError__InvalidMetaDataCollectionRestrictionValue(OleDbMetaDataCollectionNames.Procedures, "PROCEDURE_TYPE", strRestrictionValue);
			}
			ThrowError.ArgError__InvalidMetaDataCollectionRestrictionValueType(OleDbMetaDataCollectionNames.Procedures, "PROCEDURE_TYPE", objValueRestriction);
		}
		static void Helper__PrepareRestrictions__Indexes(Object[] restrictions)
		{
			Helper__PrepareRestrictions__Indexes__TYPE(restrictions);
		}
		/// <summary>
		/// TYPE in slot 3 follows the same scheme, except that a UInt16 passes unchanged and a
		/// matched string is replaced by the DBPROPVAL__INDEXTYPE value from the map.
		/// </summary>
		static void Helper__PrepareRestrictions__Indexes__TYPE(Object[] restrictions)
		{
			if(restrictions.Length <= 3) { return; }
			Object objValueRestriction = restrictions[3];
			if(objValueRestriction == null) { return; }
			Type datatype = objValueRestriction.GetType();
			if(datatype.Equals(Structure_TypeCache.TypeOf__System_UInt16)) { return; }
			else if(datatype.Equals(Structure_TypeCache.TypeOf__System_String))
			{
				String strRestrictionValue = (String)objValueRestriction;
				for(int i = 0, iEnd = sm_RestrictionValueMap_IndexTypes.Length; i != iEnd; i++)
				{
					if(sm_RestrictionValueMap_IndexTypes[i].first != strRestrictionValue) { continue; }
					restrictions[3] = sm_RestrictionValueMap_IndexTypes[i].second;
					return;
				}
				ThrowError.ArgError__InvalidMetaDataCollectionRestrictionValue(OleDbMetaDataCollectionNames.Indexes, "TYPE", strRestrictionValue);
			}
			ThrowError.ArgError__InvalidMetaDataCollectionRestrictionValueType(OleDbMetaDataCollectionNames.Indexes, "TYPE", objValueRestriction);
		}
	}
}
