/*
 * Maps OLE DB Char to System.String and sizes parameters from the ANSI text length of the actual
 * value. Null and DBNull are filtered first. Other values go to the value service that
 * DataType_ValueHelper picks for the value and OleDbType.Char, and that service reports the
 * length. Column size from a type name goes through Helper__ProviderType__GetColumnSize with
 * OleDbType.Char, and metadata sizes go through the base-class helpers.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__CHAR:Core_DataTypeExService {
		private Core_DataTypeExService__CHAR() { }

		/// <summary>
		/// This is the single shared instance, and the class keeps no per-instance state.
		/// </summary>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__CHAR Instance = new Core_DataTypeExService__CHAR();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_String;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return Helper__ProviderType__GetColumnSize(OleDbType.Char,TypeName,originalValue);
		}

		/// <summary>
		/// Null and DBNull give 0 without any service lookup. A negative length from the service is
		/// clamped, so -1 becomes 0 while 12 stays 12.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			if(DataType_ValueHelper.IsNullOrDbNull(value)) return 0;

			var l = DataType_ValueHelper.GetValueService(value,OleDbType.Char).GetAnsiTextPresentationLength(value);
			if(l < 0) return 0;

			return l;
		}

		public override byte Value_GetParamPrecision(object value) {
			return 0;
		}

		public override byte Value_GetParamScale(object value) {
			return 0;
		}

		/// <summary>
		/// Uses the same service as Value_GetParamSize, but the bind-info length is a separate call
		/// and is returned without clamping.
		/// </summary>
		public override nuint ParamBindInfo__GetSize(object value) {
			if(DataType_ValueHelper.IsNullOrDbNull(value)) return UIntPtr.Zero;
			return DataType_ValueHelper.GetValueService(value,OleDbType.Char).ParamBindInfo__GetAnsiTextPresentationLength(value);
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
		/// <summary>
		/// The column size comes from column metadata, not from any value.
		/// </summary>
		public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
			return Helper__GetColumnSize(ColumnInfo);
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) { }

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
