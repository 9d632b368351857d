/*
 * Converts a UInt16 database value to a nullable Decimal, returning S_OK on every path because any
 * UInt16 converts exactly; a DBNull source gives a null result rather than an error.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_Decimal
		: Core_DBValueCvt_to_Decimal
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_Decimal Instance = new Core_DBValueCvt_UInt16_to_Decimal();
		private Core_DBValueCvt_UInt16_to_Decimal() { }

		public HResultCode to_Decimal(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Decimal> resultValue)
		{
			// DBNull is tested before the cast, so a null source never reaches the UInt16
			// accessor.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				// Widening to Int32 is exact since every UInt16 fits.
				resultValue = new Decimal((((Core_DBValue__UInt16) srcValue).GetUInt16()));
				return HResultCode.S_OK;
			}
		}
	}
}
