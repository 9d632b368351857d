/*
 * Converts a stored string to a single Char only when it is exactly one character long. A database
 * null gives a null result with S_OK, while a null reference or any other length gives
 * DB_E_CANTCONVERTVALUE.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_String_to_Char
		: Core_DBValueCvt_to_Char
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_String_to_Char Instance = new Core_DBValueCvt_String_to_Char();
		private Core_DBValueCvt_String_to_Char() { }

		public HResultCode to_Char(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Char> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				string r = ((Core_DBValue__String) srcValue).GetString();

				if (r == null)
				{
					resultValue = null;
					return HResultCode.DB_E_CANTCONVERTVALUE;
				}
				// Both "" and "ab" are rejected here, so longer strings are never cut down to
				// their first character.
				if (r.Length != 1)
				{
					resultValue = null;
					return HResultCode.DB_E_CANTCONVERTVALUE;
				}

				resultValue = r[0];
				return HResultCode.S_OK;
			}
		}
	}
}
