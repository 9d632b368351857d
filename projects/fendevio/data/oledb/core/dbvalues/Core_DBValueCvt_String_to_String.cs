/*
 * Returns a stored string boxed as object, exactly as GetString gives it, and turns a database
 * null into DBNull.Value; both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_String_to_String
		: Core_DBValueCvt_to_String
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_String_to_String Instance = new Core_DBValueCvt_String_to_String();
		private Core_DBValueCvt_String_to_String() { }

		public HResultCode to_String(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = DBNull.Value;
				return HResultCode.S_OK;
			}
			else
			{
				resultValue = ((Core_DBValue__String) srcValue).GetString();
				return HResultCode.S_OK;
			}
		}
	}
}
