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
	/// This class contains all conversions from OLE DB `DBTIME2` to simple C# type.
	/// </summary>
	internal static class Core_DBValueCvt_DBTIME2
	{
		/// <summary>
		/// Convert from `DBTIME2` to other simple types.
		/// </summary>
		public readonly static Core_DBValueCvt[] to_simple = { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, Core_DBValueCvt_DBTIME2_to_TimeSpan.Instance, null, null, null };
	}

	/// <summary>
	/// Converts a DBValue of type `DBTIME2` to C# type `TimeSpan`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_DBTIME2_to_TimeSpan : Core_DBValueCvt_to_TimeSpan
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_DBTIME2_to_TimeSpan`.
		/// </summary>
		private Core_DBValueCvt_DBTIME2_to_TimeSpan() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_TimeSpan(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out TimeSpan? resultValue)
		{
			// NULL is checked before the cast and read, so a NULL value never reaches
			// `GetDBTime2`.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}

			// From method ToTimeSpan_NoThrow.
			tagDBTIME2 thisValue = ((Core_DBValue__DBTIME2)srcValue).GetDBTime2();
			TimeSpan resultValue1;
			// The NoThrow form reports a time that cannot be converted as an error code instead of
			// an exception.
			HResultCode hr = thisValue.ToTimeSpan_NoThrow(out resultValue1);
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
		public readonly static Core_DBValueCvt_DBTIME2_to_TimeSpan Instance = new Core_DBValueCvt_DBTIME2_to_TimeSpan();
	}

#pragma warning restore 0436
}
