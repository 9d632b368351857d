/*
 * Maps the OLE DB Binary type to a .NET byte array. When a parameter is built from a value, its
 * size comes from the value service that DataType_ValueHelper picks for that value and
 * OleDbType.Binary, after null and DBNull have been screened out. Otherwise sizes come from
 * provider column or parameter metadata through the base-class helpers. Precision and scale never
 * depend on the value.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__BINARY:Core_DataTypeExService {
		private Core_DataTypeExService__BINARY() { }
		/// <summary>
		/// This is the only instance, because the constructor is private, and callers share it.
		/// </summary>
		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__BINARY Instance = new Core_DataTypeExService__BINARY();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_Array_Byte;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return Helper__ProviderType__GetColumnSize(OleDbType.Binary,TypeName,originalValue);
		}

		/// <summary>
		/// Null or DBNull yields 0 before any value service is looked up. A negative length from
		/// the service is also turned into 0, so the result is never below zero: a reported -1
		/// gives 0, while 16 gives 16.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			if(DataType_ValueHelper.IsNullOrDbNull(value)) return 0;

			var l = DataType_ValueHelper.GetValueService(value,OleDbType.Binary).GetBinaryPresentationLength(value);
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
		/// This asks the same value service as Value_GetParamSize, but the bind-info length is
		/// returned as the service gives it, with no clamp.
		/// </summary>
		public override nuint ParamBindInfo__GetSize(object value) {
			if(DataType_ValueHelper.IsNullOrDbNull(value)) return UIntPtr.Zero;
			return DataType_ValueHelper.GetValueService(value,OleDbType.Binary).ParamBindInfo__GetBinaryPresentationLength(value);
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
		public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
			return Helper__GetColumnSize(ColumnInfo);
		}

		/// <summary>
		/// Calls to these empty checks, including their arguments, are dropped from builds without
		/// DEBUG defined.
		/// </summary>
		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) { }

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
