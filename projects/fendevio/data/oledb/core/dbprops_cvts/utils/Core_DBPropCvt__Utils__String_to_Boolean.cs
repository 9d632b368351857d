/*
 * Parses property text into a nullable Boolean. Null or blank text gives null. "true", "yes" and
 * "y" give true, and "false", "no" and "n" give false, all compared ordinally without case.
 * Anything else raises a format error.
 */
using System;

using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.dbprops_cvts.utils {

	/// <summary>
	/// String OleDb DBProp converter.
	/// typical conversion
	/// </summary>
	
	internal static class Core_DBPropCvt__Utils__String_to_Boolean {
		private const ErrSourceID c_err_src_id = ErrSourceID.Core_DBPropCvt__Utils__String_to_Boolean;

		public static System.Nullable<Boolean> Exec(String strValue) {
			if (strValue == null) {
				return null;
			}
			// Trimming first lets " Yes " match and makes whitespace-only input count as blank.
			strValue = strValue.Trim();
			if (strValue.Length == 0) {
				return null;
			}
			// <>
			System.StringComparer strCmp = System.StringComparer.OrdinalIgnoreCase;
			// <>
			if (strCmp.Compare(strValue, "true") == 0) {
				return true;
			} else if (strCmp.Compare(strValue, "yes") == 0) {
				return true;
			} else if (strCmp.Compare(strValue, "y") == 0) {
				return true;
			} else if (strCmp.Compare(strValue, "false") == 0) {
				return false;
			} else if (strCmp.Compare(strValue, "no") == 0) {
				return false;
			} else if (strCmp.Compare(strValue, "n") == 0) {
				return false;
			}
			// <>
			ThrowSysError.format(c_err_src_id, Structure_TypeCache.TypeOf__System_Boolean);
			return null;
		}
	}
}
