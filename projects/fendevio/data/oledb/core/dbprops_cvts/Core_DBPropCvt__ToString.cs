/*
 * Passes a String property value through unchanged and returns null for null. No other type is
 * turned into text, so a number or a Boolean raises a conversion error.
 */
using System;

using fendevio.lib.structure;
using fendevio.data.oledb.structure;
using fendevio.data.oledb.core.dbprops_cvts.utils;

namespace fendevio.data.oledb.core.dbprops_cvts {

	/// <summary>
	/// String OleDb DBProp converter.
	/// </summary>
	
	internal static class Core_DBPropCvt__ToString {
		private const ErrSourceID c_err_src = ErrSourceID.Core_DBPropCvt__ToString;

		public static String Exec(Object value) {
			if (value == null) {
				return null;
			}
			switch (System.Type.GetTypeCode(value.GetType())) {
			case TypeCode.String:
				return (String)value;
			default:
				ThrowSysError.cant_convert_value_between_types(c_err_src, value.GetType(), Structure_TypeCache.TypeOf__System_String);
				// Reached only if the error helper returns without throwing.
				return null;
			}
		}
	} // class Core_DBPropCvt__ToString
}
