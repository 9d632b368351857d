/*
 * Rounds a stored Single to the nearest whole number, with halves going away from zero, and
 * returns it as a nullable UInt16. It returns DB_E_DATAOVERFLOW when the rounded value is NaN,
 * negative or above 65535, and a database null becomes a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_Single_to_UInt16
		: Core_DBValueCvt_to_UInt16
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_Single_to_UInt16 Instance = new Core_DBValueCvt_Single_to_UInt16();
		private Core_DBValueCvt_Single_to_UInt16() { }

		public HResultCode to_UInt16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<UInt16> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				Single r = ((Core_DBValue__Single) srcValue).GetSingle();

				// Rounding works on the magnitude so that halves move away from zero: 2.5 becomes
				// 3, -2.5 becomes -3 and 65535.4 becomes 65535.
				if (r < 0)
					r = -((Single) Math.Floor(-r + 0.5f));
				else
					r = ((Single) Math.Floor(r + 0.5f));

				// Only NaN and values that round below zero fail here; -0.4 becomes -0 and is
				// accepted as 0.
				if (r < 0 || Single.IsNaN(r))
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				// 65535.5 rounds to 65536 and fails here, and positive infinity fails here as
				// well.
				if (r > UInt16.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (UInt16) r;
				return HResultCode.S_OK;
			}
		}
	}
}
