/*
 * Narrows a stored UInt16 to a nullable Int16 and returns DB_E_DATAOVERFLOW above 32767; a
 * database null becomes a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_Int16
		: Core_DBValueCvt_to_Int16
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_Int16 Instance = new Core_DBValueCvt_UInt16_to_Int16();
		private Core_DBValueCvt_UInt16_to_Int16() { }

		public HResultCode to_Int16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Int16> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				UInt16 r = ((Core_DBValue__UInt16) srcValue).GetUInt16();

				// 32768 fails here rather than turning into -32768 through the cast.
				if (r > Int16.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (Int16) r;
				return HResultCode.S_OK;
			}
		}
	}
}
