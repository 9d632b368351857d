/*
 * Maps OLE DB BOOL to System.Boolean with one fixed size, DBStructProps.SizeOf__BOOL. That size is
 * reported for the column, the parameter and the bind info whatever the value or type name. Only
 * ParamInfo_GetSize and ColumnInfo_GetSize consult provider metadata, through base-class helpers,
 * and precision and scale are constants or null.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__BOOL:Core_DataTypeExService {
		private Core_DataTypeExService__BOOL() { }

		/// <summary>
		/// This is the shared singleton; the private constructor keeps it the only instance.
		/// </summary>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__BOOL Instance = new Core_DataTypeExService__BOOL();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_Boolean;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return DBStructProps.SizeOf__BOOL;
		}

		/// <summary>
		/// The value is not inspected, so null and DBNull get the same fixed size as a real
		/// boolean.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			return DBStructProps.SizeOf__BOOL;
		}

		public override byte Value_GetParamPrecision(object value) {
			return 0;
		}

		public override byte Value_GetParamScale(object value) {
			return 0;
		}

		public override nuint ParamBindInfo__GetSize(object value) {
			return DBStructProps.SizeOf__BOOL;
		}

		/// <summary>
		/// Bind precision and scale are 255, while Value_GetParamPrecision and Value_GetParamScale
		/// give 0; both pairs ignore the value.
		/// </summary>
		public override byte ParamBindInfo__GetPrecision(object value) {
			return 255;
		}

		public override byte ParamBindInfo__GetScale(object value) {
			return 255;
		}


		public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Returns null instead of reading the param info's precision field, unlike the CY and
		/// DBDATE services.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
			Debug__CheckParamInfo(ParamInfo);
			return null;
		}

		public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
			Debug__CheckParamInfo(ParamInfo);
			return null;
		}


		public override Type ColumnInfo_GetFieldType(TDBColumnInfo ColumnInfo) {
			Debug__CheckColumnInfo(ColumnInfo);
			return ProviderType__GetDataType();
		}
		public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) { }

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
