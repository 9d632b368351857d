/*
 * Converts a UInt16 database value to a nullable Single, giving a null result for DBNull and
 * returning S_OK on every path.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_Single
		: Core_DBValueCvt_to_Single
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_Single Instance = new Core_DBValueCvt_UInt16_to_Single();
		private Core_DBValueCvt_UInt16_to_Single() { }

		public HResultCode to_Single(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Single> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				// Exact because a float holds every integer up to 2^24 = 16777216 without loss,
				// well above 65535.
				resultValue = (((Core_DBValue__UInt16) srcValue).GetUInt16());
				return HResultCode.S_OK;
			}
		}
	}
}
