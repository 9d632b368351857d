/*
 * Converts an OleDb property value to a nullable Boolean. Null stays null, a Boolean is unboxed,
 * and a String goes through the string-to-Boolean parser. Any other type raises a conversion
 * error.
 */
using System;

using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.dbprops_cvts.utils;

namespace fendevio.data.oledb.core.dbprops_cvts {

	/// <summary>
	/// Boolean OleDb DBProp converter.
	/// </summary>
	
	internal static class Core_DBPropCvt__ToBoolean {
		private const ErrSourceID c_err_src = ErrSourceID.Core_DBPropCvt__ToBoolean;

		public static System.Nullable<Boolean> Exec(Object value) {
			if (value == null) {
				return null;
			}
			switch (System.Type.GetTypeCode(value.GetType())) {
			case TypeCode.Boolean:
				return (Boolean)value;
			case TypeCode.String:
				return Core_DBPropCvt__Utils__String_to_Boolean.Exec((String)value);
			default:
				ThrowSysError.cant_convert_value_between_types(c_err_src, value.GetType(), Structure_TypeCache.TypeOf__System_Boolean);
				// Null comes back here only if the error helper returns without throwing.
				return null;
			}
		}
	} // class Core_DBPropCvt__ToBoolean
}
