/*
 * Rounds a stored Single to the nearest whole number, with halves going away from zero, and
 * returns it as a nullable UInt32. NaN, a negative rounded value or a value above UInt32.MaxValue
 * gives DB_E_DATAOVERFLOW, and a database null gives a null result with S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_Single_to_UInt32
		: Core_DBValueCvt_to_UInt32
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_Single_to_UInt32 Instance = new Core_DBValueCvt_Single_to_UInt32();
		private Core_DBValueCvt_Single_to_UInt32() { }

		public HResultCode to_UInt32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<UInt32> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				Single r = ((Core_DBValue__Single) srcValue).GetSingle();

				// Rounding works on the magnitude, so 7.5 becomes 8 and -7.5 becomes -8.
				if (r < 0)
					r = -((Single) Math.Floor(-r + 0.5f));
				else
					r = ((Single) Math.Floor(r + 0.5f));

				if (r < 0 || Single.IsNaN(r))
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				// The limit is compared as a double, where UInt32.MaxValue is exact, so a
				// rounded value of 4294967296 fails this check.
				if ((Double) r > UInt32.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				// Singles just below 2^32 are spaced 256 apart, so the largest value accepted here
				// is 4294967040.
				resultValue = (UInt32) r;
				return HResultCode.S_OK;
			}
		}
	}
}
