/*
 * Narrows a stored UInt32 to a nullable Byte and returns DB_E_DATAOVERFLOW above 255; a database
 * null becomes a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt32_to_Byte
		: Core_DBValueCvt_to_Byte
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt32_to_Byte Instance = new Core_DBValueCvt_UInt32_to_Byte();
		private Core_DBValueCvt_UInt32_to_Byte() { }

		public HResultCode to_Byte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Byte> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				UInt32 r = ((Core_DBValue__UInt32) srcValue).GetUInt32();

				// 256 fails here rather than wrapping to 0 through the cast.
				if (r > Byte.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (Byte) r;
				return HResultCode.S_OK;
			}
		}
	}
}
