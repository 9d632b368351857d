/*
 * Maps OLE DB CY to System.Decimal with the fixed size DBStructProps.CY.SizeOf for every size
 * query. When built from a value or for bind info, precision and scale are the constants 19 and 0.
 * When provider metadata is available, they are read from the param info's bPrecision and bScale
 * instead.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__CY:Core_DataTypeExService {
		private Core_DataTypeExService__CY() { }

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__CY Instance = new Core_DataTypeExService__CY();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_Decimal;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return DBStructProps.CY.SizeOf;
		}

		/// <summary>
		/// Size, precision and scale ignore the value, so null and DBNull get the same results as a
		/// real amount.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			return DBStructProps.CY.SizeOf;
		}

		public override byte Value_GetParamPrecision(object value) {
			return 19;
		}

		public override byte Value_GetParamScale(object value) {
			return 0;
		}

		public override nuint ParamBindInfo__GetSize(object value) {
			return DBStructProps.CY.SizeOf;
		}

		public override byte ParamBindInfo__GetPrecision(object value) {
			return 19;
		}

		public override byte ParamBindInfo__GetScale(object value) {
			return 0;
		}


		public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Passes the provider's precision through unchanged; unlike the services that return null
		/// here, no debug check runs.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
			return ParamInfo.bPrecision;
		}

		public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
			return ParamInfo.bScale;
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

		/// <summary>
		/// Calls to this check vanish from builds without DEBUG defined.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
