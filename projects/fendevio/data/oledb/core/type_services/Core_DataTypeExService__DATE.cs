/*
 * Maps OLE DB DATE to System.DateTime with the fixed size DBStructProps.SizeOf__DATE. That size is
 * reported for column, parameter and bind sizes regardless of value or type name. Precision and
 * scale are 0 when built from a value and 255 for bind info, while the param-info precision and
 * scale are null. Only ParamInfo_GetSize and ColumnInfo_GetSize read metadata.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__DATE:Core_DataTypeExService {
		private Core_DataTypeExService__DATE() { }

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__DATE Instance = new Core_DataTypeExService__DATE();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_DateTime;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return DBStructProps.SizeOf__DATE;
		}

		/// <summary>
		/// The value is not inspected, so null and DBNull get the fixed DATE size too.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			return DBStructProps.SizeOf__DATE;
		}

		public override byte Value_GetParamPrecision(object value) {
			return 0;
		}

		public override byte Value_GetParamScale(object value) {
			return 0;
		}

		public override nuint ParamBindInfo__GetSize(object value) {
			return DBStructProps.SizeOf__DATE;
		}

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
		/// Returns null here, in contrast to DBDATE, which reads the param info's bPrecision.
		/// </summary>
		public override byte? ParamInfo_GetPrecision(TDBParamInfo ParamInfo) {
			Debug__CheckParamInfo(ParamInfo);
			return null;
		}

		public override byte? ParamInfo_GetScale(TDBParamInfo ParamInfo) {
			Debug__CheckParamInfo(ParamInfo);
			return null;
		}


		/// <summary>
		/// The field type is DateTime for any column info, which keeps it in line with
		/// ProviderType__GetDataType.
		/// </summary>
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
