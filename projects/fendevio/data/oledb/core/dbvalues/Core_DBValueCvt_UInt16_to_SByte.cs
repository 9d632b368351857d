/*
 * Narrows a stored UInt16 to a nullable SByte and returns DB_E_DATAOVERFLOW above 127; a database
 * null becomes a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_SByte
		: Core_DBValueCvt_to_SByte
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_SByte Instance = new Core_DBValueCvt_UInt16_to_SByte();
		private Core_DBValueCvt_UInt16_to_SByte() { }

		public HResultCode to_SByte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<SByte> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				UInt16 r = ((Core_DBValue__UInt16) srcValue).GetUInt16();

				// 128 fails here rather than turning into -128 through the cast.
				if (r > SByte.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (SByte) r;
				return HResultCode.S_OK;
			}
		}
	}
}
