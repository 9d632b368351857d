using fendevio.lib.com;
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.dbvalues
{
#pragma warning disable 0436

	/// <summary>
	/// Converts a DBValue of type `Byte` to C# type `ulong`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_Byte_to_UInt64 : Core_DBValueCvt_to_UInt64
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Byte_to_UInt64`.
		/// </summary>
		private Core_DBValueCvt_Byte_to_UInt64() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_UInt64(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out ulong? resultValue)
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
				// Byte values 0..255 always fit in `ulong`, so this widening never overflows and
				// needs no error path.
				resultValue = ((Core_DBValue__Byte)srcValue).GetByte();
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Byte_to_UInt64 Instance = new Core_DBValueCvt_Byte_to_UInt64();
	}

#pragma warning restore 0436
}
