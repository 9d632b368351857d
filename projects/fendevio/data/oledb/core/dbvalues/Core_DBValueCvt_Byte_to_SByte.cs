using fendevio.lib.com;
using fendevio.lib.oledb;
using System;

namespace fendevio.data.oledb.core.dbvalues
{
#pragma warning disable 0436

	/// <summary>
	/// Converts a DBValue of type `Byte` to C# type `sbyte`
	/// (if NULL then returns C# `null`, values above `sbyte.MaxValue` give an overflow error).
	/// </summary>
	internal sealed class Core_DBValueCvt_Byte_to_SByte : Core_DBValueCvt_to_SByte
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Byte_to_SByte`.
		/// </summary>
		private Core_DBValueCvt_Byte_to_SByte() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_SByte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out sbyte? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A database NULL is a successful conversion with a null result, not an error.
				resultValue = null;
				return HResultCode.S_OK;
			}
			unchecked
			{
				{
					// The cast assumes the caller only sends values of the `Byte` kind here; any
					// other kind throws an invalid cast exception.
					byte temp = ((Core_DBValue__Byte)srcValue).GetByte();

					// Return with overflow error code.
					if (temp > sbyte.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
					// The check above keeps the cast in range, so the `unchecked` context never
					// wraps a value.
					resultValue = (sbyte)temp;
					return HResultCode.S_OK;
				}
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Byte_to_SByte Instance = new Core_DBValueCvt_Byte_to_SByte();
	}

#pragma warning restore 0436
}
