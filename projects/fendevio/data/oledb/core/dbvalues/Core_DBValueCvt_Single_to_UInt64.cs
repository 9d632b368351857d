using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_Single_to_UInt64
		: Core_DBValueCvt_to_UInt64
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_Single_to_UInt64 Instance = new Core_DBValueCvt_Single_to_UInt64();
		private Core_DBValueCvt_Single_to_UInt64() { }

		public HResultCode to_UInt64(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<UInt64> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				Single r = ((Core_DBValue__Single) srcValue).GetSingle();

				// Rounds half away from zero: 2.5 becomes 3 and -2.5 becomes -3, so -0.4 rounds to
				// zero and passes the sign check below.
				if (r < 0)
					r = -((Single) Math.Floor(-r + 0.5f));
				else
					r = ((Single) Math.Floor(r + 0.5f));

				if (r < 0 || Single.IsNaN(r))
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				// The limit is compared as a float, where UInt64.MaxValue becomes 2^64, so a
				// rounded value equal to that is also rejected by this check.
				if (r >= UInt64.MaxValue)
				{
					resultValue = null;
					return HResultCode.DB_E_DATAOVERFLOW;
				}

				resultValue = (UInt64) r;
				return HResultCode.S_OK;
			}
		}
	}
}
