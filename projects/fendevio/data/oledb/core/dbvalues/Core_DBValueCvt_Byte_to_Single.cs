using fendevio.lib.com;
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.dbvalues
{
#pragma warning disable 0436

	/// <summary>
	/// Converts a DBValue of type `Byte` to C# type `float`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_Byte_to_Single : Core_DBValueCvt_to_Single
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Byte_to_Single`.
		/// </summary>
		private Core_DBValueCvt_Byte_to_Single() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Single(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out float? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}
			unchecked
			{
				// Every byte value from 0 to 255 is exactly representable as `float`, so no range
				// check or error path is needed.
				resultValue = ((Core_DBValue__Byte)srcValue).GetByte();
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Byte_to_Single Instance = new Core_DBValueCvt_Byte_to_Single();
	}

#pragma warning restore 0436
}
