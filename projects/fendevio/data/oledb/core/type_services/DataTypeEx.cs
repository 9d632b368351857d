/*
 * Supplies metadata for OLE DB array values, with one sealed singleton service per element kind,
 * each deriving from Core_DataTypeExService. Every class reports System.Array as both its provider
 * data type and its column field type. For column, parameter-value and binding sizes, each returns
 * one DBStructProps constant for its element kind and ignores the value or type name it is given.
 * Precision and scale come as fixed numbers on the value and binding paths; from parameter info
 * they are either the provider's bPrecision/bScale or null. Size lookups from parameter and column
 * info go to the base-class helpers, and no instance holds state, so each singleton can be shared.
 */
using System;
using System.Diagnostics;

namespace fendevio.data.oledb.core.type_services
{
	#region Category: Private - Array

	/// <summary>
	/// Service for arrays of DATE elements. Binding precision and scale are 255, value precision
	/// and scale are 0, and parameter info yields null for both. The ERROR, FILETIME and GUID
	/// classes below follow the same pattern, while the other element classes pass the provider's
	/// values through.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DATE : Core_DataTypeExService
	{
		/// <summary>
		/// Private, so Instance, which the static field initializer creates once, is the only
		/// object of this class.
		/// </summary>
		private Core_DataTypeExService__ARRAY_DATE()
		{
		}

		/// <summary>
		/// The class has no instance fields, so any number of callers can share this one object
		/// without stepping on each other.
		/// </summary>
		public static readonly Core_DataTypeExService__ARRAY_DATE Instance = new();

		/// <summary>
		/// Reads the same cached Type field as every other class in this file, so all of these
		/// array services hand back one identical System.Array Type object.
		/// </summary>
		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Both arguments are ignored, and the result is always SizeOf__DATE. A provider-reported
		/// originalValue of 0 and one of 1000 therefore give the same answer.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.SizeOf__DATE;

		/// <summary>
		/// The value is not inspected, so a null, an empty array and a long array all report
		/// SizeOf__DATE; the array's length plays no part.
		/// </summary>
		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__DATE;

		public override byte Value_GetParamPrecision(object value) => 0;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__DATE;

		/// <summary>
		/// Differs from the 0 that Value_GetParamPrecision returns, so code mixing the value and
		/// binding paths must not assume they agree for this element kind.
		/// </summary>
		public override byte ParamBindInfo__GetPrecision(object value) => 255;

		public override byte ParamBindInfo__GetScale(object value) => 255;

		/// <summary>
		/// Unlike the fixed-size members above, this result depends on ParamInfo, through the base
		/// helper Helper__GetParamSize.
		/// </summary>
		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Returns null instead of ParamInfo.bPrecision, so any precision the provider describes
		/// for a DATE-array parameter is dropped. The DBDATE class below passes it through instead.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		/// <summary>
		/// Defined through ProviderType__GetDataType so that a column's field type stays equal to
		/// the provider type. Replacing either method alone would let the two drift apart.
		/// </summary>
		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		/// <summary>
		/// Column info is sized by the base helper Helper__GetColumnSize, not by the constant that
		/// ProviderType__GetColumnSize returns, so the two sizes can differ for the same column.
		/// </summary>
		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method disappear from builds without
		/// the DEBUG symbol, so nothing placed in its body can change release behaviour.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DBDATE elements: precision 10 and scale 0 on both the value and
	/// binding paths, with parameter-info precision and scale taken from the provider's descriptor.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DBDATE : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DBDATE()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DBDATE Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Uses the nested DBDATE.SizeOf property rather than a flat SizeOf__ constant like the
		/// DATE class, and ignores TypeName and originalValue in the same way.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DBDATE.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DBDATE.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 10;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DBDATE.SizeOf;

		/// <summary>
		/// Matches Value_GetParamPrecision (10); from this class down to I2, the two paths agree on
		/// precision and scale.
		/// </summary>
		public override byte ParamBindInfo__GetPrecision(object value) => 10;

		public override byte ParamBindInfo__GetScale(object value) => 0;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Passes bPrecision through unchanged, so a descriptor holding 0 yields 0, not null. Null
		/// comes only from the DATE, ERROR, FILETIME and GUID classes.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		/// <summary>
		/// As in every class here, the column-info size comes from the shared base helper and is
		/// not fixed per element kind.
		/// </summary>
		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DBTIME elements: precision 8 and scale 0 on both fixed paths, with
	/// descriptor precision and scale passed through.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DBTIME : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DBTIME()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DBTIME Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Constant result from DBTIME.SizeOf, whatever TypeName or originalValue is supplied.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DBTIME.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIME.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 8;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIME.SizeOf;

		public override byte ParamBindInfo__GetPrecision(object value) => 8;

		public override byte ParamBindInfo__GetScale(object value) => 0;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Returns the provider's bPrecision even when it disagrees with the fixed 8 used for
		/// values and bindings; the two sources are never reconciled here.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DBTIME2 elements and the first class in this file with a nonzero fixed
	/// scale: precision 18, scale 9 on both paths.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DBTIME2 : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DBTIME2()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DBTIME2 Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DBTIME2.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIME2.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 18;

		/// <summary>
		/// Value scale 9 equals ParamBindInfo__GetScale, so the value and binding paths describe
		/// the same fractional digits for this element kind.
		/// </summary>
		public override byte Value_GetParamScale(object value) => 9;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIME2.SizeOf;

		public override byte ParamBindInfo__GetPrecision(object value) => 18;

		public override byte ParamBindInfo__GetScale(object value) => 9;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bPrecision;
		}

		/// <summary>
		/// Passes bScale through, so a parameter descriptor with scale 0 overrides nothing here;
		/// the fixed 9 applies only on the value and binding paths.
		/// </summary>
		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DBTIMESTAMP elements: precision 29 and scale 9 on both fixed paths,
	/// with descriptor values passed through.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DBTIMESTAMP : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DBTIMESTAMP()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DBTIMESTAMP Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Always DBTIMESTAMP.SizeOf; the provider's originalValue is discarded.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 29;

		public override byte Value_GetParamScale(object value) => 9;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMP.SizeOf;

		public override byte ParamBindInfo__GetPrecision(object value) => 29;

		public override byte ParamBindInfo__GetScale(object value) => 9;

		/// <summary>
		/// Same delegation as the other classes; only the fixed members differ between DBTIMESTAMP
		/// and DBTIME2.
		/// </summary>
		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DBTIMESTAMPOFFSET elements: precision 36 and scale 9, the widest fixed
	/// precision among the classes in this file.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DBTIMESTAMPOFFSET : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DBTIMESTAMPOFFSET()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DBTIMESTAMPOFFSET Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;

		/// <summary>
		/// The result depends only on the element kind; the object passed in, of any shape, is
		/// never read.
		/// </summary>
		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 36;

		public override byte Value_GetParamScale(object value) => 9;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DBTIMESTAMPOFFSET.SizeOf;

		public override byte ParamBindInfo__GetPrecision(object value) => 36;

		public override byte ParamBindInfo__GetScale(object value) => 9;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Descriptor precision wins for parameter info; the fixed 36 is used only when sizing
		/// values and bindings.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of DECIMAL elements. Both fixed paths report precision and scale 0, so a
	/// parameter's real precision and scale can be obtained here only through
	/// ParamInfo_GetPrecision and ParamInfo_GetScale.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_DECIMAL : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_DECIMAL()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_DECIMAL Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.DECIMAL.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.DECIMAL.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 0;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.DECIMAL.SizeOf;

		/// <summary>
		/// 0 here, not the 255 used by the DATE, ERROR, FILETIME and GUID classes, even though
		/// DECIMAL's value precision is also 0.
		/// </summary>
		public override byte ParamBindInfo__GetPrecision(object value) => 0;

		public override byte ParamBindInfo__GetScale(object value) => 0;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			// The only source of a nonzero precision for this element kind; a descriptor with
			// bPrecision 18 gives 18, while the fixed paths still give 0.
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of ERROR elements, with the same precision and scale pattern as the DATE
	/// class: 0 for values, 255 for bindings, null from parameter info.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_ERROR : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_ERROR()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_ERROR Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Fixed at SizeOf__ERROR, a flat constant like SizeOf__DATE rather than a nested struct
		/// property.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.SizeOf__ERROR;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__ERROR;

		public override byte Value_GetParamPrecision(object value) => 0;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__ERROR;

		public override byte ParamBindInfo__GetPrecision(object value) => 255;

		public override byte ParamBindInfo__GetScale(object value) => 255;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Null discards whatever the descriptor holds, matching the DATE, FILETIME and GUID
		/// classes.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of FILETIME elements; its sizes come from FILETIME.SizeOf, and it shares
	/// the DATE class's 0/255/null precision and scale pattern.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_FILETIME : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_FILETIME()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_FILETIME Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.FILETIME.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.FILETIME.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 0;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.FILETIME.SizeOf;

		/// <summary>
		/// Binding precision 255 against value precision 0; callers must pick the path matching
		/// their use.
		/// </summary>
		public override byte ParamBindInfo__GetPrecision(object value) => 255;

		public override byte ParamBindInfo__GetScale(object value) => 255;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		/// <summary>
		/// Null scale, so no fractional precision from the descriptor reaches callers for this
		/// element kind.
		/// </summary>
		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of GUID elements: sizes from GUID.SizeOf, with 0/255/null precision and
	/// scale like the DATE, ERROR and FILETIME classes.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_GUID : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_GUID()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_GUID Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// A fixed GUID.SizeOf for every column, with no dependence on the provider's type name.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.GUID.SizeOf;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.GUID.SizeOf;

		public override byte Value_GetParamPrecision(object value) => 0;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.GUID.SizeOf;

		public override byte ParamBindInfo__GetPrecision(object value) => 255;

		public override byte ParamBindInfo__GetScale(object value) => 255;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return null;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		/// <summary>
		/// Column-info size is delegated, so it need not equal GUID.SizeOf even though
		/// ProviderType__GetColumnSize always returns it.
		/// </summary>
		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of I1 elements: precision 3 and scale 0 on both fixed paths. Three digits
	/// is enough for any signed 8-bit value, from -128 to 127.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_I1 : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_I1()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_I1 Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Always SizeOf__I1; a declared provider size such as 4 is ignored.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.SizeOf__I1;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__I1;

		public override byte Value_GetParamPrecision(object value) => 3;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__I1;

		public override byte ParamBindInfo__GetPrecision(object value) => 3;

		public override byte ParamBindInfo__GetScale(object value) => 0;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			// Passes bPrecision through, so a descriptor can report a precision other than the
			// fixed 3.
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	/// <summary>
	/// Service for arrays of I2 elements: precision 5 and scale 0, matching the five digits of
	/// 32767, the largest signed 16-bit value.
	/// </summary>
	sealed class Core_DataTypeExService__ARRAY_I2 : Core_DataTypeExService
	{
		private Core_DataTypeExService__ARRAY_I2()
		{
		}

		public static readonly Core_DataTypeExService__ARRAY_I2 Instance = new();

		public override Type ProviderType__GetDataType() => fendevio.data.oledb.structure.Structure_TypeCache.TypeOf__System_Array;

		/// <summary>
		/// Always SizeOf__I2 for any TypeName or originalValue.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName, nuint originalValue) => fendevio.lib.oledb.DBStructProps.SizeOf__I2;

		public override int Value_GetParamSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__I2;

		public override byte Value_GetParamPrecision(object value) => 5;

		public override byte Value_GetParamScale(object value) => 0;

		public override nuint ParamBindInfo__GetSize(object value) => fendevio.lib.oledb.DBStructProps.SizeOf__I2;

		public override byte ParamBindInfo__GetPrecision(object value) => 5;

		public override byte ParamBindInfo__GetScale(object value) => 0;

		public override int? ParamInfo_GetSize(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return Helper__GetParamSize(ParamInfo);
		}

		public override byte? ParamInfo_GetPrecision(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			// Descriptor precision is returned as is, consistent with the I1 class and unlike the
			// null-returning classes.
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
			return ParamInfo.bScale;
		}

		public override Type ColumnInfo_GetFieldType(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return ProviderType__GetDataType();
		}

		/// <summary>
		/// Same base-helper delegation as every other class in this file, so column sizing for I2
		/// arrays follows that helper alone.
		/// </summary>
		public override int ColumnInfo_GetSize(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(fendevio.lib.oledb.TDBParamInfo ParamInfo)
		{
		}

		/// <summary>
		/// Like its counterpart for parameter info, this method and any calls to it exist only in
		/// DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(fendevio.lib.oledb.TDBColumnInfo ColumnInfo)
		{
		}
	}

	#endregion
}
