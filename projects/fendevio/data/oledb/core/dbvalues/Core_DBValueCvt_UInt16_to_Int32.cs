/*
 * Converts a UInt16 database value to a nullable Int32, giving a null result for DBNull and
 * returning S_OK on every path.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_UInt16_to_Int32
		: Core_DBValueCvt_to_Int32
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_UInt16_to_Int32 Instance = new Core_DBValueCvt_UInt16_to_Int32();
		private Core_DBValueCvt_UInt16_to_Int32() { }

		public HResultCode to_Int32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Int32> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				// No range check is needed because 65535, the UInt16 maximum, is far below
				// Int32.MaxValue.
				resultValue = (((Core_DBValue__UInt16) srcValue).GetUInt16());
				return HResultCode.S_OK;
			}
		}
	}
}
