using System;
using System.Linq;
using fendevio.lib.com;
using fendevio.lib.oledb;

namespace fendevio.data.oledb.core.dbvalues
{
	using core = fendevio.data.oledb.core;

#pragma warning disable 0436

	/// <summary>
	/// This class contains all conversions from OLE DB `DBTYPE_R8` to simple C# type.
	/// </summary>
	internal static class Core_DBValueCvt_Double
	{
		/// <summary>
		/// Convert from `DBTYPE_R8` to other simple types.
		/// </summary>
		public readonly static Core_DBValueCvt[] to_simple = { null, Core_DBValueCvt_Double_to_SByte.Instance, Core_DBValueCvt_Double_to_Int16.Instance, Core_DBValueCvt_Double_to_Int32.Instance, Core_DBValueCvt_Double_to_Int64.Instance, Core_DBValueCvt_Double_to_Byte.Instance, Core_DBValueCvt_Double_to_UInt16.Instance, Core_DBValueCvt_Double_to_UInt32.Instance, Core_DBValueCvt_Double_to_UInt64.Instance, Core_DBValueCvt_Double_to_Single.Instance, Core_DBValueCvt_Double_to_Double.Instance, Core_DBValueCvt_Double_to_Decimal.Instance, null, null, null, Core_DBValueCvt_Double_to_Boolean.Instance, null, null, null, null, null, null, null, null, null, null, null };
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `bool`
	/// (if NULL then returns C# `null`, else `true` for any nonzero value).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Boolean : Core_DBValueCvt_to_Boolean
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Boolean`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Boolean() { }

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
			// Any value other than zero is true. Both 0.0 and -0.0 compare equal to zero and give
			// false, while 0.1 and -5 give true.
			resultValue = ((Core_DBValue__Double)srcValue).GetDouble() != 0;
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Boolean Instance = new Core_DBValueCvt_Double_to_Boolean();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `byte`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Byte : Core_DBValueCvt_to_Byte
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Byte`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Byte() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Byte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out byte? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < byte.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > byte.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast only drops the zero fraction left by
				// rounding.
				resultValue = (byte)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Byte Instance = new Core_DBValueCvt_Double_to_Byte();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `double`
	/// (if NULL then returns C# `null`).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Double : Core_DBValueCvt_to_Double
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Double`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Double() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Double(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out double? resultValue)
		{
			// A NULL yields a null result together with S_OK.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return HResultCode.S_OK;
			}
			// The value is passed through unchanged, so this conversion never fails.
			resultValue = ((Core_DBValue__Double)srcValue).GetDouble();
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Double Instance = new Core_DBValueCvt_Double_to_Double();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `short`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Int16 : Core_DBValueCvt_to_Int16
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Int16`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Int16() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Int16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out short? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < short.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > short.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast keeps the rounded whole number.
				resultValue = (short)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Int16 Instance = new Core_DBValueCvt_Double_to_Int16();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `int`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Int32 : Core_DBValueCvt_to_Int32
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Int32`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Int32() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Int32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out int? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < int.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > int.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast keeps the rounded whole number.
				resultValue = (int)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Int32 Instance = new Core_DBValueCvt_Double_to_Int32();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `long`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Int64 : Core_DBValueCvt_to_Int64
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Int64`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Int64() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Int64(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out long? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < long.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src >= long.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// The cast follows both range checks on the rounded value.
				resultValue = (long)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Int64 Instance = new Core_DBValueCvt_Double_to_Int64();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `sbyte`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_SByte : Core_DBValueCvt_to_SByte
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_SByte`.
		/// </summary>
		private Core_DBValueCvt_Double_to_SByte() { }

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
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < sbyte.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > sbyte.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast keeps the rounded whole number.
				resultValue = (sbyte)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_SByte Instance = new Core_DBValueCvt_Double_to_SByte();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `float`
	/// (if NULL then returns C# `null`, else checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Single : Core_DBValueCvt_to_Single
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Single`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Single() { }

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

			{
				// There is no rounding here, because `float` keeps fractions. Only the magnitude
				// is limited.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Signal overflow.
				{
					// Is it too small.
					if (src < float.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > float.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// The narrowing cast may lose digits. For example, 0.1 becomes the nearest
				// `float`, not an exact 0.1.
				resultValue = (float)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Single Instance = new Core_DBValueCvt_Double_to_Single();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `ushort`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_UInt16 : Core_DBValueCvt_to_UInt16
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_UInt16`.
		/// </summary>
		private Core_DBValueCvt_Double_to_UInt16() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_UInt16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out ushort? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < ushort.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > ushort.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast keeps the rounded whole number.
				resultValue = (ushort)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_UInt16 Instance = new Core_DBValueCvt_Double_to_UInt16();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `uint`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_UInt32 : Core_DBValueCvt_to_UInt32
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_UInt32`.
		/// </summary>
		private Core_DBValueCvt_Double_to_UInt32() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_UInt32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out uint? resultValue)
		{
			// Return null.
			if (srcValue.IsDBNull())
			{
				// A NULL yields a null result together with S_OK.
				resultValue = null;
				return HResultCode.S_OK;
			}

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < uint.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src > uint.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// Both range checks have passed, so the cast keeps the rounded whole number.
				resultValue = (uint)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_UInt32 Instance = new Core_DBValueCvt_Double_to_UInt32();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `ulong`
	/// (if NULL then returns C# `null`, else rounds and checks the range).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_UInt64 : Core_DBValueCvt_to_UInt64
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_UInt64`.
		/// </summary>
		private Core_DBValueCvt_Double_to_UInt64() { }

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

			{
				// The cast assumes the value is of the `Double` kind.
				double src = ((Core_DBValue__Double)srcValue).GetDouble();

				// Round half away from zero.
				if (src < 0)
					src = -((double)Math.Floor(-src + 0.5));
				else
					src = (double)Math.Floor(src + 0.5);

				// Signal overflow.
				{
					// Is it too small?
					if (src < ulong.MinValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}

				// Signal overflow.
				{
					// Is it too big.
					if (src >= ulong.MaxValue)
					{
						resultValue = null;
						return HResultCode.DB_E_DATAOVERFLOW;
					}
				}
				// The cast follows both range checks on the rounded value.
				resultValue = (ulong)src;
				return HResultCode.S_OK;
			}
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_UInt64 Instance = new Core_DBValueCvt_Double_to_UInt64();
	}

	/// <summary>
	/// Converts a DBValue of type `Double` to C# type `decimal`
	/// (if NULL then returns C# `null`, values out of range give an overflow error).
	/// </summary>
	internal sealed class Core_DBValueCvt_Double_to_Decimal : Core_DBValueCvt_to_Decimal
	{
		/// <summary>
		/// Constructs a new `Core_DBValueCvt_Double_to_Decimal`.
		/// </summary>
		private Core_DBValueCvt_Double_to_Decimal() { }

		/// <summary>
		/// Convert the DBValue to the resulting value.
		/// </summary>
		/// <param name="ctx">A conversion state.</param>
		/// <param name="srcValue">The value to convert.</param>
		/// <param name="resultValue">On entry, undefined. On success, the resulting value.</param>
		/// <returns>On failure returns the nonzero error code. On success, returns HResultCode::S_OK.</returns>
		public HResultCode to_Decimal(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out decimal? resultValue)
		{
			// The result is set to null first, so both the NULL path and the overflow path return
			// null without assigning it again.
			resultValue = null;
			if (srcValue.IsDBNull())
				return HResultCode.S_OK;

			// The explicit double-to-decimal conversion throws OverflowException when the value is
			// beyond the decimal range. For example, 1e30 exceeds the decimal maximum of about
			// 7.9e28.
			try
			{
				resultValue = (decimal)((Core_DBValue__Double)srcValue).GetDouble();
			}
			catch (OverflowException)
			{
				// The exception is turned into the same overflow code the other converters return.
				// The result stays null.
				return HResultCode.DB_E_DATAOVERFLOW;
			}
			return HResultCode.S_OK;
		}

		/// <summary>
		/// Singleton.
		/// </summary>
		public readonly static Core_DBValueCvt_Double_to_Decimal Instance = new Core_DBValueCvt_Double_to_Decimal();
	}

#pragma warning restore 0436
}
