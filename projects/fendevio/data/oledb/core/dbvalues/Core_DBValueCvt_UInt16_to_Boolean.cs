/*
 * Maps a stored UInt16 to a nullable Boolean by testing it against zero, so 0 gives false while 1
 * or 65535 gives true. A database null becomes a null result, and both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_Boolean
		: Core_DBValueCvt_to_Boolean
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_Boolean Instance = new Core_DBValueCvt_UInt16_to_Boolean();
		private Core_DBValueCvt_UInt16_to_Boolean() { }

		public HResultCode to_Boolean(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Boolean> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				resultValue = ((Core_DBValue__UInt16) srcValue).GetUInt16() != 0;
				return HResultCode.S_OK;
			}
		}
	}
}
