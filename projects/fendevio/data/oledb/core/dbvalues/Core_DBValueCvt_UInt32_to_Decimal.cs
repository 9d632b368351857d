/*
 * Widens a stored UInt32 to a nullable Decimal through the Decimal(uint) constructor, which holds
 * every UInt32 exactly, so no overflow check is needed. A database null becomes a null result, and
 * both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt32_to_Decimal
		: Core_DBValueCvt_to_Decimal
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt32_to_Decimal Instance = new Core_DBValueCvt_UInt32_to_Decimal();
		private Core_DBValueCvt_UInt32_to_Decimal() { }

		public HResultCode to_Decimal(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Decimal> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				resultValue = new Decimal(((Core_DBValue__UInt32) srcValue).GetUInt32());
				return HResultCode.S_OK;
			}
		}
	}
}
