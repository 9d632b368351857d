/*
 * Describes DBTIMESTAMP columns and parameters, mapping them to DateTime with the fixed
 * DBTIMESTAMP struct size. DateTime is also the type reported by the DATE and DBDATE services, so
 * callers cannot tell these three apart by field type alone. Instead, they differ in size and in
 * the fixed precision and scale, which here are 29 and 9. Callers share Instance, and no fields
 * are kept. Descriptor-based methods pass the provider's values through unchanged.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	/// <summary>
	/// Singleton for DBTIMESTAMP values mapped to DateTime, with precision 29 and scale 9.
	/// </summary>
	internal sealed class Core_DataTypeExService__DBTIMESTAMP:Core_DataTypeExService {
		/// <summary>
		/// Private, so Instance is the only object of this type.
		/// </summary>
		private Core_DataTypeExService__DBTIMESTAMP() { }

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__DBTIMESTAMP Instance = new Core_DataTypeExService__DBTIMESTAMP();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_DateTime;
		}

		/// <summary>
		/// The arguments are ignored, and the result is always the DBTIMESTAMP struct size.
		/// </summary>
		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return DBStructProps.DBTIMESTAMP.SizeOf;
		}

		public override int Value_GetParamSize(object value) {
			return DBStructProps.DBTIMESTAMP.SizeOf;
		}

		/// <summary>
		/// The Value_ pair (29, 9) matches the ParamBindInfo__ pair; keep both in step.
		/// </summary>
		public override byte Value_GetParamPrecision(object value) {
			return 29;
		}

		public override byte Value_GetParamScale(object value) {
			return 9;
		}

		/// <summary>
		/// Uses the same constant as Value_GetParamSize, so value and bind sizes always agree.
		/// </summary>
		public override nuint ParamBindInfo__GetSize(object value) {
			return DBStructProps.DBTIMESTAMP.SizeOf;
		}

		public override byte ParamBindInfo__GetPrecision(object value) {
			return 29;
		}

		public override byte ParamBindInfo__GetScale(object value) {
			return 9;
		}

		public override int? ParamInfo_GetSize(TDBParamInfo ParamInfo) {
			return Helper__GetParamSize(ParamInfo);
		}

		/// <summary>
		/// Precision and scale are passed through from the provider's parameter info.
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
		/// <summary>
		/// The size comes from the column info through the base helper, not from the struct
		/// constant above.
		/// </summary>
		public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
			return Helper__GetColumnSize(ColumnInfo);
		}

		/// <summary>
		/// Conditional("DEBUG") drops calls to these checks from non-DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) { }

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
