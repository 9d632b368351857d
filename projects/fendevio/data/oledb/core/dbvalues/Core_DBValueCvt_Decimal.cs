using System;
using System.Linq;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
	using core = fendevio.data.oledb.core;

#pragma warning disable 0436

	/// <summary>
	/// This class contains all conversions from OLE DB `DBVAL_TYPE_DECIMAL` to simple C# type.
	/// </summary>
	internal static class Core_DBValueCvt_Decimal
	{
		/// <summary>
		/// Convert from `DBVAL_TYPE_DECIMAL` to other simple types.
		/// </summary>
		public readonly static Core_DBValueCvt[] to_simple = { null, null, null, null, null, null, null, null, null, null, null, Core_DBValueCvt_Decimal_to_Decimal.Instance, null, null, null, Core_DBValueCvt_Decimal_to_Boolean.Instance, null, null, null, null, null, null, null, null, null, null, null };
	}

	/// <summary>
	/// Converts a DBValue of type `Decimal` to C# type `bool`
	/// (if NULL then returns C# `null`, else `true` for any nonzero value).
	/// </summary>
	internal sealed class Core_DBValueCvt_Decimal_to_Boolean : Core_DBValueCvt_to_Boolean
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Decimal_to_Boolean`.
		/// </summary>
		private Core_DBValueCvt_Decimal_to_Boolean() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Boolean(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out bool? resultValue)
		{
			// A NULL gives a null result, not `false`.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			// Any nonzero value is true, regardless of sign or scale. For example, 0.00 gives
			// false, and both -0.01 and 3 give true.
			resultValue = ((Core_DBValue__Decimal)srcValue).GetDecimal() != 0m;
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Decimal_to_Boolean Instance = new Core_DBValueCvt_Decimal_to_Boolean();
	}

	/// <summary>
	/// Converts a DBValue of type `Decimal` to C# type `decimal`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_Decimal_to_Decimal : Core_DBValueCvt_to_Decimal
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Decimal_to_Decimal`.
		/// </summary>
		private Core_DBValueCvt_Decimal_to_Decimal() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Decimal(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out decimal? resultValue)
		{
			// A NULL yields a null result together with S_OK.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			// The value is passed through unchanged, so this conversion never fails.
			resultValue = ((Core_DBValue__Decimal)srcValue).GetDecimal();
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Decimal_to_Decimal Instance = new Core_DBValueCvt_Decimal_to_Decimal();
	}

#pragma warning restore 0436
}
