/*
 * Converts a UInt32 database value to a nullable Double, giving a null result for DBNull and
 * returning S_OK on every path.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt32_to_Double
		: Core_DBValueCvt_to_Double
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt32_to_Double Instance = new Core_DBValueCvt_UInt32_to_Double();
		private Core_DBValueCvt_UInt32_to_Double() { }

		public HResultCode to_Double(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Double> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				// Exact because a double represents every integer up to 2^53, and UInt32.MaxValue,
				// 4294967295, is far below that.
				resultValue = (((Core_DBValue__UInt32) srcValue).GetUInt32());
				return HResultCode.S_OK;
			}
		}
	}
}
