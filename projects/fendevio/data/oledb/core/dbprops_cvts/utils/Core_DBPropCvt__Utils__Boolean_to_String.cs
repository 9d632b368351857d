/*
 * Turns a Boolean into lowercase "true" or "false", spellings the string-to-Boolean parser accepts
 * back.
 */
using System;

using fendevio.lib.com;
using fendevio.lib.structure;
using fendevio.data.oledb.structure;

namespace fendevio.data.oledb.core.dbprops_cvts.utils {

	internal static class Core_DBPropCvt__Utils__Boolean_to_String {

		public static String Exec(Boolean boolValue) {
			if (boolValue) {
				return "true";
			} else {
				return "false";
			}
		}
	}
}
