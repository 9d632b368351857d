/*
 * Passes a stored single-precision value through unchanged as a nullable Single, and maps a
 * database null to a null result; both paths report S_OK.
 */
using System;

using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues
{
	sealed class Core_DBValueCvt_Single_to_Single
		: Core_DBValueCvt_to_Single
		, Core_DBValueCvt
	{
		public static readonly Core_DBValueCvt_Single_to_Single Instance = new Core_DBValueCvt_Single_to_Single();
		private Core_DBValueCvt_Single_to_Single() { }

		public HResultCode to_Single(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Nullable<Single> resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			else
			{
				// The cast requires that a non-null source is a Core_DBValue__Single, otherwise it
				// throws.
				resultValue = ((Core_DBValue__Single) srcValue).GetSingle();
				return HResultCode.S_OK;
			}
		}
	}
}
