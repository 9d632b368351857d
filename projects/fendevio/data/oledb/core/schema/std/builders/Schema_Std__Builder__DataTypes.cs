/*
 * Builds the standard DataTypes metadata table for a connection from the provider's OLE DB
 * PROVIDER_TYPES schema rowset. It first defines the fixed column set, then returns that empty
 * table if the provider does not report support for that rowset. Otherwise it reads every rowset
 * row and resolves the raw type code, together with the long and fixed-length flags, to a type
 * descriptor. It then fills one output row per type from the descriptor and the raw values. An
 * OleDbException while handling a type is raised again with a record that names the type.
 */
using fendevio.data.oledb.core.schema.oledb;
using fendevio.data.oledb.core.schema.std;
using fendevio.data.oledb.structure;
using fendevio.lib.com;
using fendevio.lib.oledb;
using System;
using System.Data;

namespace fendevio.data.oledb.core.schema.std.builders
{
	static class Schema_Std__Builder__DataTypes
	{
		//
		// Sources: MyGeneration, SQL Server
		//
		public static DataTable build(OleDbConnection ownerConnection, Core_Connection__Opened coreConnection, Schema_Std__Descr MetaDataCollectionDescr, Object[] restrictionValues)
		{
			// The columns are added before any provider check, so the caller gets the same table
			// shape even when no rows follow.
			DataTable dt = new DataTable(MetaDataCollectionDescr.Name);
			DataColumnCollection dtColumns = dt.Columns;
			// Each column reference is kept so that rows are filled by DataColumn instead of by
			// name lookup.
			DataColumn dc_TypeName__NATIVE                 = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.TypeName                , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_ProviderDbType                   = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.ProviderDbType          , Structure_TypeCache.TypeOf__System_Int32);
			DataColumn dc_ColumnSize                       = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.ColumnSize              , Structure_TypeCache.TypeOf__System_Int64);
			DataColumn dc_CreateFormat                     = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.CreateFormat            , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_CreateParameters                 = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.CreateParameters        , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_Type                             = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.DataType                , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_IsAutoIncrementable              = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsAutoIncrementable     , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsBestMatch                      = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsBestMatch             , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsCaseSensitive                  = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsCaseSensitive         , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsFixedLength                    = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsFixedLength           , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsFixedPrecisionScale            = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsFixedPrecisionScale   , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsLong                           = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsLong                  , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsNullable                       = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsNullable              , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsSearchable                     = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsSearchable            , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsSearchableWithLike             = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsSearchableWithLike    , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsUnsigned                       = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsUnsigned              , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_MaximumScale                     = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.MaximumScale            , Structure_TypeCache.TypeOf__System_Int16);
			DataColumn dc_MinimumScale                     = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.MinimumScale            , Structure_TypeCache.TypeOf__System_Int16);
			DataColumn dc_IsConcurrencyType                = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsConcurrencyType       , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_IsLiteralSupported               = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.IsLiteralSupported      , Structure_TypeCache.TypeOf__System_Boolean);
			DataColumn dc_LiteralPrefix                    = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.LiteralPrefix           , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_LiteralSuffix                    = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.LiteralSuffix           , Structure_TypeCache.TypeOf__System_String);
			DataColumn dc_NativeDataType                   = dtColumns.Add(Schema_Std__Names.DataTypes.Columns.NativeDataType          , Structure_TypeCache.TypeOf__System_UInt16);
			//
			if(!coreConnection.Dangerous__GetSchemaGuids(ownerConnection).Has(OleDbSchemaGuid.Provider_Types)) { return dt; }
			// http://msdn.microsoft.com/en-us/library/ms131120.aspx
			using(Core_DataReader__FromRowset drRaw = coreConnection.Dangerous__GetSchemaDataReader(ownerConnection, OleDbSchemaGuid.Provider_Types, Schema_OleDb__Descrs.Provider_Types.Name, null))
			{
				// Ordinals are resolved once before the loop, so each row is read by index.
				int iColumn__TYPE_NAME                         = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.TYPE_NAME);
				int iColumn__DATA_TYPE                         = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.DATA_TYPE);
				int iColumn__COLUMN_SIZE                       = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.COLUMN_SIZE);
				int iColumn__CREATE_PARAMS                     = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.CREATE_PARAMS);
				int iColumn__IS_FIXEDLENGTH                    = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_FIXEDLENGTH);
				int iColumn__AUTO_UNIQUE_VALUE                 = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.AUTO_UNIQUE_VALUE);
				int iColumn__BEST_MATCH                        = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.BEST_MATCH);
				int iColumn__CASE_SENSITIVE                    = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.CASE_SENSITIVE);
				int iColumn__FIXED_PREC_SCALE                  = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.FIXED_PREC_SCALE);
				int iColumn__IS_LONG                           = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_LONG);
				int iColumn__IS_NULLABLE                       = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.IS_NULLABLE);
				int iColumn__UNSIGNED_ATTRIBUTE                = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.UNSIGNED_ATTRIBUTE);
				int iColumn__MINIMUM_SCALE                     = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.MINIMUM_SCALE);
				int iColumn__MAXIMUM_SCALE                     = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.MAXIMUM_SCALE);
				int iColumn__LITERAL_PREFIX                    = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.LITERAL_PREFIX);
				int iColumn__LITERAL_SUFFIX                    = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.LITERAL_SUFFIX);
				int iColumn__SEARCHABLE                        = drRaw.GetOrdinal(Schema_OleDb__Names.PROVIDER_TYPES.Columns.SEARCHABLE);
				//
				while(drRaw.Read())
				{
					// The type name is read outside the try block so the catch handler can name
					// the failing type; an error while reading it is not wrapped.
					string typeName_native = drRaw.GetString(iColumn__TYPE_NAME);
					try
					{
						// The raw COLUMN_SIZE is read as a pointer-sized unsigned value. It only
						// becomes the Int64 ColumnSize through the descriptor's service, which
						// also receives the type name.
						UIntPtr maximumLength__native                   = drRaw.GetUIntPtr(iColumn__COLUMN_SIZE);
						Boolean fixedLength__native                     = drRaw.GetBoolean(iColumn__IS_FIXEDLENGTH);
						// This variable holds the IS_LONG value; it drives both the ISLONG lookup
						// flag and the IsLong column.
						Boolean fixedLength__short                      = drRaw.GetBoolean(iColumn__IS_LONG);
						// The DATA_TYPE code is used twice: it is cast to DBTypeCode for the
						// descriptor lookup and written unchanged into NativeDataType.
						UInt16 code__combined
							= drRaw.GetUInt16(iColumn__DATA_TYPE);
						// SEARCHABLE is read as a nullable value because a row may lack it; it is
						// mapped to two columns further down.
						UInt32? supportFlag
							= drRaw.GetUInt32_N(iColumn__SEARCHABLE);
						// The flags start empty and take ISLONG and ISFIXEDLENGTH from the two
						// booleans, so the lookup receives both attributes alongside the type
						// code.
						DBCOLUMNFLAGS columnFlags                       = 0;
						if(fixedLength__short) { columnFlags |= DBCOLUMNFLAGS.ISLONG; }
						if(fixedLength__native) { columnFlags |= DBCOLUMNFLAGS.ISFIXEDLENGTH; }
						DataType_OleDbTypeDescr typeDescr__native = DataType_OleDbTypeHelper.GetTypeDescr((DBTypeCode)code__combined, columnFlags);
						// A null descriptor means this code and flag combination is unknown. It is
						// reported as not supported with four values in this order: type name,
						// code, fixed-length flag and long flag.
						if(typeDescr__native == null)
						{
							Core_ExceptionRecord errorRecordForUnknownNativeType = new Core_ExceptionRecord(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.schema_err__provider_types__unk_native_type_4);
							errorRecordForUnknownNativeType.push(typeName_native).push(code__combined).push(fixedLength__native).push(fixedLength__short);
							ThrowSysError.not_supported(errorRecordForUnknownNativeType);
						}
						DataRow dr = dt.NewRow();
						dr[dc_TypeName__NATIVE] = typeName_native;
						// ProviderDbType comes from the resolved descriptor, not directly from the
						// raw DATA_TYPE.
						dr[dc_ProviderDbType] = typeDescr__native.OleDbType;
						dr[dc_ColumnSize]
							= typeDescr__native.CoreDataTypeExService.ProviderType__GetColumnSize(typeName_native, maximumLength__native);
						// CreateFormat, IsConcurrencyType and IsLiteralSupported are never filled
						// from the provider and are DBNull in every row.
						dr[dc_CreateFormat] = DBNull.Value;
						// Columns filled through GetValue take the value as the reader returns it,
						// with no mapping in this method.
						dr[dc_CreateParameters] = drRaw.GetValue(iColumn__CREATE_PARAMS);
						// DataType holds the full .NET type name given by the descriptor's
						// service, not the provider's TYPE_NAME.
						dr[dc_Type] = typeDescr__native.CoreDataTypeExService.ProviderType__GetDataType().FullName;
						dr[dc_IsAutoIncrementable] = drRaw.GetValue(iColumn__AUTO_UNIQUE_VALUE);
						dr[dc_IsBestMatch] = drRaw.GetValue(iColumn__BEST_MATCH);
						dr[dc_IsCaseSensitive] = drRaw.GetValue(iColumn__CASE_SENSITIVE);
						// IsFixedLength and IsLong reuse the booleans already read for the lookup
						// instead of reading those columns again.
						dr[dc_IsFixedLength] = fixedLength__native;
						dr[dc_IsFixedPrecisionScale] = drRaw.GetValue(iColumn__FIXED_PREC_SCALE);
						dr[dc_IsLong]
							= fixedLength__short;
						dr[dc_IsNullable] = drRaw.GetValue(iColumn__IS_NULLABLE);
						// A present SEARCHABLE value is split into two booleans; a missing one
						// makes both columns DBNull.
						if(supportFlag.HasValue)
						{
							//http://msdn.microsoft.com/en-us/library/ms131120.aspx
							uint supportFlag__value = supportFlag.Value;
							// Value 1 gives neither flag, 2 gives LIKE only, 3 gives searchable
							// but not with LIKE, and 4 gives both. For example, 2 sets
							// IsSearchable to false and IsSearchableWithLike to true, while any
							// other value leaves both DBNull.
							switch(supportFlag__value)
							{
								case 0x1: dr[dc_IsSearchable] = false; dr[dc_IsSearchableWithLike] = false; break;
								case 0x2: dr[dc_IsSearchable] = false; dr[dc_IsSearchableWithLike] = true; break;
								case 0x3: dr[dc_IsSearchable] = true; dr[dc_IsSearchableWithLike] = false; break;
								case 0x4: dr[dc_IsSearchable] = true; dr[dc_IsSearchableWithLike] = true; break;
								default: { dr[dc_IsSearchable] = DBNull.Value; dr[dc_IsSearchableWithLike] = DBNull.Value; } break;
							}
						}
						else
						{
							dr[dc_IsSearchable] = DBNull.Value;
							dr[dc_IsSearchableWithLike] = DBNull.Value;
						}
						dr[dc_IsUnsigned] = drRaw.GetValue(iColumn__UNSIGNED_ATTRIBUTE);
						dr[dc_MaximumScale] = drRaw.GetValue(iColumn__MAXIMUM_SCALE);
						dr[dc_MinimumScale] = drRaw.GetValue(iColumn__MINIMUM_SCALE);
						dr[dc_IsConcurrencyType] = DBNull.Value;
						dr[dc_IsLiteralSupported] = DBNull.Value;
						dr[dc_LiteralPrefix] = drRaw.GetValue(iColumn__LITERAL_PREFIX);
						dr[dc_LiteralSuffix] = drRaw.GetValue(iColumn__LITERAL_SUFFIX);
						// NativeDataType stores the unconverted DATA_TYPE code read at the start
						// of the row.
						dr[dc_NativeDataType]
							= code__combined;
						// The row joins the table only after every field is set, so a type that
						// fails partway adds no row.
						dt.Rows.Add(dr);
					}
					catch(OleDbException error)
					{
						// Only OleDbException is caught here. It is wrapped in a new exception
						// carrying an extra record with the type name, which is then raised so the
						// caller sees which provider type failed.
						OleDbException errorWithContext = new OleDbException(error);
						errorWithContext.add_error(HResultCode.E_FAIL, ErrSourceID.OleDbConnection, ErrMessageID.schema_err__provider_types__failed_to_process_type_information_1);
						errorWithContext.push(typeName_native).raise();
					}
				}
			}
			//
			return dt;
		}
	}
}
