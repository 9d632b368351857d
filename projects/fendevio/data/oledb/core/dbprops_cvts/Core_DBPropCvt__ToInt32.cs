/*
 * Converts an OleDb property value to a nullable Int32. Null stays null, any integral type is
 * narrowed with invariant formatting, and a String is parsed by the string-to-Int32 helper. Other
 * types raise a conversion error.
 */
using System;
using System.Globalization;

using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.dbprops_cvts.utils;

namespace fendevio.data.oledb.core.dbprops_cvts {

	/// <summary>
	/// Int32 OleDb DBProp converter.
	/// </summary>
	
	internal static class Core_DBPropCvt__ToInt32 {
		private const ErrSourceID c_err_src = ErrSourceID.Core_DBPropCvt__ToInt32;

		public static System.Nullable<Int32> Exec(Object value) {
			if (value == null) {
				return null;
			}
			switch (System.Type.GetTypeCode(value.GetType())) {
			case TypeCode.SByte:
			case TypeCode.Byte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
			case TypeCode.UInt64:
				// Convert.ToInt32 checks range, so a UInt32 above Int32.MaxValue or a large Int64
				// throws OverflowException rather than wrapping. An enum value also arrives here,
				// because GetTypeCode reports its underlying integer type.
				return Convert.ToInt32(value, NumberFormatInfo.InvariantInfo);
			case TypeCode.String:
				return Core_DBPropCvt__Utils__String_to_Int32.Exec((String)value);
			default:
				ThrowSysError.cant_convert_value_between_types(c_err_src, value.GetType(), Structure_TypeCache.TypeOf__System_Int32);
				return null;
			}
		}
	} // class Core_DBPropCvt__ToInt32
}
