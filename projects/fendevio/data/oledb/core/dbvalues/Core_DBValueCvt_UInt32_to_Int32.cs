/*
 * Narrows a stored UInt32 to a nullable Int32 and returns DB_E_DATAOVERFLOW above 2147483647; a
 * database null becomes a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt32_to_Int32
		: Core_DBValueCvt_to_Int32
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt32_to_Int32 Instance = new Core_DBValueCvt_UInt32_to_Int32();
		private Core_DBValueCvt_UInt32_to_Int32() { }

		public HResultCode to_Int32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Int32> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				UInt32 r = ((Core_DBValue__UInt32) srcValue).GetUInt32();

				// 2147483648 fails here rather than turning into a negative Int32 through the
				// cast.
				if (r > Int32.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (Int32) r;
				return HResultCode.S_OK;
			}
		}
	}
}
