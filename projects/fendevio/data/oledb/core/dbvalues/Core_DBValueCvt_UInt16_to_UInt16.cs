/*
 * Copies a stored UInt16 into a nullable UInt16 unchanged, and no range check is needed because
 * source and target match. A database null becomes a null result, and both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_UInt16
		: Core_DBValueCvt_to_UInt16
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_UInt16 Instance = new Core_DBValueCvt_UInt16_to_UInt16();
		private Core_DBValueCvt_UInt16_to_UInt16() { }

		public HResultCode to_UInt16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<UInt16> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				resultValue = ((Core_DBValue__UInt16) srcValue).GetUInt16();
				return HResultCode.S_OK;
			}
		}
	}
}
