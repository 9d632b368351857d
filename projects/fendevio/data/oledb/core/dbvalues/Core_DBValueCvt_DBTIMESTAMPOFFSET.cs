using System;
using System.Data;
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
	using core = fendevio.data.oledb.core;

#pragma warning disable 0436

	/// <summary>
	/// This class contains all conversions from OLE DB `DBTIMESTAMPOFFSET` to simple C# type.
	/// </summary>
	internal static class Core_DBValueCvt_DBTIMESTAMPOFFSET
	{
		/// <summary>
		/// Convert from `DBTIMESTAMPOFFSET` to other simple types.
		/// </summary>
		public readonly static Core_DBValueCvt[] to_simple = { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset.Instance };
	}

	/// <summary>
	/// Converts a DBValue of type `DBTIMESTAMPOFFSET` to C# type `DateTimeOffset`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset : Core_DBValueCvt_to_DateTimeOffset
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset`.
		/// </summary>
		private Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_DateTimeOffset(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out DateTimeOffset? resultValue)
		{
			// NULL is checked before the cast and read, so a NULL value never reaches
			// `GetDBTimeStampOffset`.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}

			// From method ToDateTimeOffset_NoThrow.
			tagDBTIMESTAMPOFFSET thisValue = ((Core_DBValue__DBTIMESTAMPOFFSET)srcValue).GetDBTimeStampOffset();
			DateTimeOffset resultValue1;
			// The NoThrow form reports an out-of-range date, time or offset as an error code
			// instead of an exception.
			HResultCode hr = thisValue.ToDateTimeOffset_NoThrow(out resultValue1);
			// On failure, the helper's error code is returned as is and the result is null.
			if (!hr.succeeded())
			{
				resultValue = null;
				return hr;
			}
			// The nullable result is assigned only after the conversion succeeds.
			resultValue = resultValue1;
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset Instance = new Core_DBValueCvt_DBTIMESTAMPOFFSET_to_DateTimeOffset();
	}

#pragma warning restore 0436
}
