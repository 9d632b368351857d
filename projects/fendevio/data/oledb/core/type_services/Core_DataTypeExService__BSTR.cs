/*
 * Maps OLE DB BSTR to System.String with the fixed size DBStructProps.SizeOf__BSTR for column,
 * parameter and bind sizes, independent of the string's length. The field type for a column comes
 * from ProviderType__GetDataType, as in the sibling services. The column size, however, is the
 * constant -1 instead of a value from Helper__GetColumnSize.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using fendevio.lib.oledb;

using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.type_services {
	internal sealed class Core_DataTypeExService__BSTR:Core_DataTypeExService {
		private Core_DataTypeExService__BSTR() { }

		[SuppressMessage("ReSharper", "InconsistentNaming")]
		public static readonly Core_DataTypeExService__BSTR Instance = new Core_DataTypeExService__BSTR();

		public override Type ProviderType__GetDataType() {
			return Structure_TypeCache.TypeOf__System_String;
		}

		public override long ProviderType__GetColumnSize(string TypeName,nuint originalValue) {
			return DBStructProps.SizeOf__BSTR;
		}

		/// <summary>
		/// The size does not depend on the text: an empty string, a long string and null all give
		/// SizeOf__BSTR.
		/// </summary>
		public override int Value_GetParamSize(object value) {
			return DBStructProps.SizeOf__BSTR;
		}

		public override byte Value_GetParamPrecision(object value) {
			return 0;
		}

		public override byte Value_GetParamScale(object value) {
			return 0;
		}

		public override nuint ParamBindInfo__GetSize(object value) {
			return DBStructProps.SizeOf__BSTR;
		}

		public override byte ParamBindInfo__GetPrecision(object value) {
			return 255;
		}

		public override byte ParamBindInfo__GetScale(object value) {
			return 255;
		}


		/// <summary>
		/// The parameter metadata size still comes from the shared helper, even though the column
		/// size below is fixed.
		/// </summary>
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
		/// Always returns -1, whatever the column info holds; the debug check compiles away outside
		/// DEBUG builds.
		/// </summary>
		public override int ColumnInfo_GetSize(TDBColumnInfo ColumnInfo) {
			Debug__CheckColumnInfo(ColumnInfo);
			return -1;
		}

		[Conditional("DEBUG")]
		private static void Debug__CheckParamInfo(TDBParamInfo ParamInfo) { }

		[Conditional("DEBUG")]
		private static void Debug__CheckColumnInfo(TDBColumnInfo ColumnInfo) { }
	}
}
