/*
 * Turns a stored string into a char array of its UTF-16 code units in order, so "ab" yields
 * {'a','b'} and "" yields an empty array. A database null yields DBNull.Value rather than null,
 * and both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_String_to_Array
		: Core_DBValueCvt_to_Array
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_String_to_Array Instance = new Core_DBValueCvt_String_to_Array();
		private Core_DBValueCvt_String_to_Array() { }

		public HResultCode to_Array(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = DBNull.Value;
				return HResultCode.S_OK;
			}
			else
			{
				string r = ((Core_DBValue__String) srcValue).GetString();

				resultValue = r.ToCharArray();
				return HResultCode.S_OK;
			}
		}
	}
}
