/*
 * Converts unsigned 32- and 64-bit database values into other numeric and Boolean forms, and
 * supplies per-array-type services that look up converters. Each converter is a stateless
 * singleton that implements Core_DBValueCvt plus one target-specific interface, reports its
 * outcome as an HResultCode and hands the value back through a nullable out parameter. A DBNull
 * source yields a null result with S_OK. A narrowing conversion whose source exceeds the target's
 * maximum yields null with DB_E_DATAOVERFLOW, so nothing is silently truncated.
 * Core_DBValueCvt_UInt64.to_simple gathers the 64-bit converters into a slot-indexed table, and
 * each Core_DBValueSvc__Array_ class answers GetConverterTo from a Core_DBValueCvtMap built on its
 * element type's to_array table.
 */
namespace fendevio.data.oledb.core.dbvalues
{
	/// <summary>
	/// Identity conversion for 32-bit unsigned values; no range check is needed because every uint
	/// fits the target unchanged.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt32_to_UInt32 : Core_DBValueCvt_to_UInt32, Core_DBValueCvt
	{
		/// <summary>
		/// The private constructor leaves Instance as the only object; it holds no per-call state,
		/// so one shared instance serves every caller.
		/// </summary>
		private
		Core_DBValueCvt_UInt32_to_UInt32 ()
		{
		}
		/// <summary>
		/// Single shared instance that callers use instead of constructing the converter.
		/// </summary>
		public static readonly Core_DBValueCvt_UInt32_to_UInt32 Instance =
		new Core_DBValueCvt_UInt32_to_UInt32();
		/// <summary>
		/// Both paths return S_OK, so only the null-ness of resultValue tells a DBNull source apart
		/// from a real value.
		/// </summary>
		public fendevio.lib.com.HResultCode
		to_UInt32(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out uint?          resultValue)
		{
			// DBNull counts as success rather than as an error: the caller gets a null value
			// together with S_OK.
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// The cast requires srcValue to actually hold a Core_DBValue__UInt32; this method does
			// not check the source type before casting.
			resultValue = ((Core_DBValue__UInt32)srcValue) . GetUInt32();
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 32-bit unsigned value to a native-sized unsigned integer, bounded by
	/// UIntPtrUtils.MaxValue.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt32_to_UIntPtr : Core_DBValueCvt_to_UIntPtr
	                                    , Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt32_to_UIntPtr ()
		{
		}
		public static readonly Core_DBValueCvt_UInt32_to_UIntPtr Instance =
		new Core_DBValueCvt_UInt32_to_UIntPtr();
		public fendevio.lib.com.HResultCode
		to_UIntPtr(Core_DBValueCvtCtx ctx,
		           Core_DBValue       srcValue,
		           out nuint?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			uint temp = ((Core_DBValue__UInt32) srcValue) . GetUInt32();
			// A source above UIntPtrUtils.MaxValue returns DB_E_DATAOVERFLOW with a null result,
			// so the UIntPtr constructor below only ever sees values within that limit.
			if (temp > fendevio.lib.structure.UIntPtrUtils.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			// Reached only after the range check has passed.
			resultValue = new System.UIntPtr(temp);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Narrows a 32-bit unsigned value to 16 bits, refusing anything that would lose bits.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt32_to_UInt16 : Core_DBValueCvt_to_UInt16
	                                   , Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt32_to_UInt16 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt32_to_UInt16 Instance =
		new Core_DBValueCvt_UInt32_to_UInt16();
		public fendevio.lib.com.HResultCode
		to_UInt16(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out ushort?        resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			uint temp = ((Core_DBValue__UInt32) srcValue) . GetUInt32();
			// ushort.MaxValue is 65535: a source of 65535 converts to 65535, while 65536 returns
			// DB_E_DATAOVERFLOW with null.
			if (temp > ushort.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			// The cast cannot drop bits here, because the check above has bounded temp to
			// 0..65535.
			resultValue = (ushort) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Identity conversion for 64-bit unsigned values; every ulong passes through without a range
	/// check.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_UInt64 : Core_DBValueCvt_to_UInt64, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_UInt64 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_UInt64 Instance =
		new Core_DBValueCvt_UInt64_to_UInt64();
		public fendevio.lib.com.HResultCode
		to_UInt64(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out ulong?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// As with the other converters, the cast assumes the source really is a
			// Core_DBValue__UInt64.
			resultValue = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 64-bit unsigned value to a native-sized unsigned integer, bounded by
	/// UIntPtrUtils.MaxValue.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_UIntPtr : Core_DBValueCvt_to_UIntPtr
	                                    , Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_UIntPtr ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_UIntPtr Instance =
		new Core_DBValueCvt_UInt64_to_UIntPtr();
		public fendevio.lib.com.HResultCode
		to_UIntPtr(Core_DBValueCvtCtx ctx,
		           Core_DBValue       srcValue,
		           out nuint?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// Any value above UIntPtrUtils.MaxValue is reported as DB_E_DATAOVERFLOW instead of
			// being handed to the UIntPtr(ulong) constructor.
			if (temp > fendevio.lib.structure.UIntPtrUtils.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			// Only values within the checked limit reach the constructor.
			resultValue = new System.UIntPtr(temp);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Narrows a 64-bit unsigned value to 32 bits.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_UInt32 : Core_DBValueCvt_to_UInt32, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_UInt32 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_UInt32 Instance =
		new Core_DBValueCvt_UInt64_to_UInt32();
		public fendevio.lib.com.HResultCode
		to_UInt32(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out uint?          resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// uint.MaxValue is 4294967295; 4294967296 (2^32) returns DB_E_DATAOVERFLOW, whereas an
			// unchecked cast alone would have turned it into 0.
			if (temp > uint.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (uint) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Narrows a 64-bit unsigned value to 16 bits.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_UInt16 : Core_DBValueCvt_to_UInt16
	                                   , Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_UInt16 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_UInt16 Instance =
		new Core_DBValueCvt_UInt64_to_UInt16();
		public fendevio.lib.com.HResultCode
		to_UInt16(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out ushort?        resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// Example: 70000 exceeds 65535 and overflows; without this check, (ushort)70000 would
			// give 4464.
			if (temp > ushort.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (ushort) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 64-bit unsigned value to a signed 16-bit integer; only the upper bound is tested,
	/// since an unsigned source cannot be negative.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Int16 : Core_DBValueCvt_to_Int16, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Int16 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Int16 Instance =
		new Core_DBValueCvt_UInt64_to_Int16();
		public fendevio.lib.com.HResultCode
		to_Int16(Core_DBValueCvtCtx ctx,
		         Core_DBValue       srcValue,
		         out short?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// short.MaxValue is cast to ulong so the comparison is unsigned: 32767 passes, and
			// 32768 overflows instead of wrapping to -32768.
			if (temp > (ulong) short.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			// temp is known to be 0..32767 here, so the result is never negative.
			resultValue = (short) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 64-bit unsigned value to a signed byte, with the same upper-bound-only check.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_SByte : Core_DBValueCvt_to_SByte, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_SByte ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_SByte Instance =
		new Core_DBValueCvt_UInt64_to_SByte();
		public fendevio.lib.com.HResultCode
		to_SByte(Core_DBValueCvtCtx ctx,
		         Core_DBValue       srcValue,
		         out sbyte?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// 127 passes, while 128 returns DB_E_DATAOVERFLOW instead of wrapping to -128.
			if (temp > (ulong) sbyte.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (sbyte) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Maps a 64-bit unsigned value to a Boolean; no overflow is possible.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Boolean : Core_DBValueCvt_to_Boolean, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Boolean ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Boolean Instance =
		new Core_DBValueCvt_UInt64_to_Boolean();
		public fendevio.lib.com.HResultCode
		to_Boolean(Core_DBValueCvtCtx ctx,
		           Core_DBValue       srcValue,
		           out bool?          resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// Zero gives false and any other value gives true, so 1 and 2 both convert to true.
			resultValue = (((Core_DBValue__UInt64) srcValue) . GetUInt64() != 0);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 64-bit unsigned value to a signed 32-bit integer.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Int32 : Core_DBValueCvt_to_Int32, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Int32 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Int32 Instance =
		new Core_DBValueCvt_UInt64_to_Int32();
		public fendevio.lib.com.HResultCode
		to_Int32(Core_DBValueCvtCtx ctx,
		         Core_DBValue       srcValue,
		         out int?           resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// int.MaxValue (2147483647) is widened to ulong for the comparison; 2147483648
			// overflows rather than turning negative.
			if (temp > int.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (int) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts a 64-bit unsigned value to a signed 64-bit integer.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Int64 : Core_DBValueCvt_to_Int64, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Int64 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Int64 Instance =
		new Core_DBValueCvt_UInt64_to_Int64();
		public fendevio.lib.com.HResultCode
		to_Int64(Core_DBValueCvtCtx ctx,
		         Core_DBValue       srcValue,
		         out long?          resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// Values with the top bit set, from 2^63 up, exceed long.MaxValue
			// (9223372036854775807); 2^63 would otherwise become long.MinValue.
			if (temp > long.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (long) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Narrows a 64-bit unsigned value to a byte.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Byte : Core_DBValueCvt_to_Byte, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Byte ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Byte Instance =
		new Core_DBValueCvt_UInt64_to_Byte();
		public fendevio.lib.com.HResultCode
		to_Byte(Core_DBValueCvtCtx ctx,
		        Core_DBValue       srcValue,
		        out byte?          resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			ulong temp = ((Core_DBValue__UInt64) srcValue) . GetUInt64();
			// 255 passes, while 256 returns DB_E_DATAOVERFLOW instead of wrapping to 0.
			if (temp > byte.MaxValue)
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.DB_E_DATAOVERFLOW;
			}

			resultValue = (byte) temp;
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts to single precision; there is no overflow check, because every ulong lies within
	/// float's range.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Single : Core_DBValueCvt_to_Single, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Single ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Single Instance =
		new Core_DBValueCvt_UInt64_to_Single();
		public fendevio.lib.com.HResultCode
		to_Single(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out float?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// The implicit ulong-to-float conversion rounds to a 24-bit significand: 16777217
			// becomes 16777216, and ulong.MaxValue becomes about 1.8446744E+19, still with S_OK.
			resultValue = (
			((Core_DBValue__UInt64) srcValue) . GetUInt64()
			);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts to double precision, again without an overflow check.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Double : Core_DBValueCvt_to_Double, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Double ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Double Instance =
		new Core_DBValueCvt_UInt64_to_Double();
		public fendevio.lib.com.HResultCode
		to_Double(Core_DBValueCvtCtx ctx,
		          Core_DBValue       srcValue,
		          out double?        resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// Double keeps 53 significant bits, so 9007199254740993 rounds to 9007199254740992
			// while the method still returns S_OK.
			resultValue = (
			((Core_DBValue__UInt64) srcValue) . GetUInt64()
			);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Converts to decimal without loss, because decimal holds integers of up to 96 bits.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt64_to_Decimal : Core_DBValueCvt_to_Decimal, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt64_to_Decimal ()
		{
		}
		public static readonly Core_DBValueCvt_UInt64_to_Decimal Instance =
		new Core_DBValueCvt_UInt64_to_Decimal();
		public fendevio.lib.com.HResultCode
		to_Decimal(Core_DBValueCvtCtx ctx,
		           Core_DBValue       srcValue,
		           out decimal?       resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// Every ulong is represented exactly; for example, 18446744073709551615 stays
			// 18446744073709551615.
			resultValue = new decimal (
			((Core_DBValue__UInt64) srcValue) . GetUInt64()
			);
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}

	/// <summary>
	/// Registry of the UInt64 converters, arranged by destination slot.
	/// </summary>
	internal static class
	Core_DBValueCvt_UInt64
	{
		/// <summary>
		/// Each array position is a destination slot, numbered as the trailing comments show; slots
		/// 0, 12, 14 and 16 onward hold null, so a lookup there finds no UInt64 converter.
		/// Inserting or removing an entry shifts every later slot.
		/// </summary>
		public static readonly Core_DBValueCvt[] to_simple =
		new Core_DBValueCvt[]
		{
			null
			, Core_DBValueCvt_UInt64_to_SByte .Instance		// 1
			, Core_DBValueCvt_UInt64_to_Int16 .Instance		// 2
			, Core_DBValueCvt_UInt64_to_Int32 .Instance		// 3
			, Core_DBValueCvt_UInt64_to_Int64 .Instance		// 4
			, Core_DBValueCvt_UInt64_to_Byte .Instance		// 5
			, Core_DBValueCvt_UInt64_to_UInt16 .Instance	// 6
			, Core_DBValueCvt_UInt64_to_UInt32 .Instance	// 7
			, Core_DBValueCvt_UInt64_to_UInt64 .Instance	// 8
			, Core_DBValueCvt_UInt64_to_Single .Instance	// 9
			, Core_DBValueCvt_UInt64_to_Double .Instance	// 10
			, Core_DBValueCvt_UInt64_to_Decimal .Instance	// 11
			, null
			, Core_DBValueCvt_UInt64_to_UIntPtr .Instance	// 13
			, null
			, Core_DBValueCvt_UInt64_to_Boolean .Instance	// 15
			, null
			, null
			, null
			, null
			, null
			, null
			, null
			, null
			, null
			, null
			, null
		};
	}

	/// <summary>
	/// Converter-lookup service for DBDATE arrays, exposed as a singleton.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_DBDATE : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_DBDATE ()
		{
		}
		public static readonly Core_DBValueSvc__Array_DBDATE Instance =
		new Core_DBValueSvc__Array_DBDATE();
		/// <summary>
		/// Returns whatever the map holds for destTypeID and adds no filtering, so an unmapped ID
		/// gets whatever Core_DBValueCvtMap.Get yields.
		/// </summary>
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		/// <summary>
		/// Nested holder: the runtime initializes sm_CvtMap before the first access to tagCvtData,
		/// independently of Instance.
		/// </summary>
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built once from null and the DBDATE to_array table, then shared by every lookup.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_DBDATE.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for DBTIME arrays, following the same singleton-plus-map pattern.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_DBTIME : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_DBTIME ()
		{
		}
		public static readonly Core_DBValueSvc__Array_DBTIME Instance =
		new Core_DBValueSvc__Array_DBTIME();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			// Delegates entirely to the DBTIME map.
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built once from the DBTIME to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_DBTIME.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for DBTIME2 arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_DBTIME2 : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_DBTIME2 ()
		{
		}
		public static readonly Core_DBValueSvc__Array_DBTIME2 Instance =
		new Core_DBValueSvc__Array_DBTIME2();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built once from the DBTIME2 to_array table; the null first argument matches the
			/// other services.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_DBTIME2.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for DBTIMESTAMP arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_DBTIMESTAMP : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_DBTIMESTAMP ()
		{
		}
		public static readonly Core_DBValueSvc__Array_DBTIMESTAMP Instance =
		new Core_DBValueSvc__Array_DBTIMESTAMP();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the DBTIMESTAMP to_array table and shared by all calls.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_DBTIMESTAMP.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for DBTIMESTAMPOFFSET arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_DBTIMESTAMPOFFSET : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_DBTIMESTAMPOFFSET ()
		{
		}
		public static readonly Core_DBValueSvc__Array_DBTIMESTAMPOFFSET Instance =
		new Core_DBValueSvc__Array_DBTIMESTAMPOFFSET();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the DBTIMESTAMPOFFSET to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_DBTIMESTAMPOFFSET.to_array);
		}
	}

	/// <summary>
	/// Widens a 32-bit unsigned value to 64 bits; every uint fits, so there is no overflow path.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt32_to_UInt64 : Core_DBValueCvt_to_UInt64, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt32_to_UInt64 ()
		{
		}
		public static readonly Core_DBValueCvt_UInt32_to_UInt64 Instance =
		new Core_DBValueCvt_UInt32_to_UInt64();
		public fendevio.lib.com.HResultCode
		to_UInt64(Core_DBValueCvtCtx ctx
		          , Core_DBValue       srcValue
		          , out ulong?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// The implicit widening keeps the value exact, so 4294967295 stays 4294967295.
			resultValue = (((Core_DBValue__UInt32) srcValue) . GetUInt32());
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}


	/// <summary>
	/// Converts a 32-bit unsigned value to single precision without an overflow check.
	/// </summary>
	internal sealed class
	Core_DBValueCvt_UInt32_to_Single : Core_DBValueCvt_to_Single, Core_DBValueCvt
	{
		private
		Core_DBValueCvt_UInt32_to_Single ()
		{
		}
		public static readonly Core_DBValueCvt_UInt32_to_Single Instance =
		new Core_DBValueCvt_UInt32_to_Single();
		public fendevio.lib.com.HResultCode
		to_Single (Core_DBValueCvtCtx ctx
		           , Core_DBValue       srcValue
		           , out float?         resultValue)
		{
			if (srcValue.IsDBNull())
			{
				resultValue = null;
				return fendevio.lib.com.HResultCode.S_OK;
			}

			// Values above 2^24 are rounded: 16777217 becomes 16777216, and 4294967295 becomes
			// 4294967296, with S_OK.
			resultValue = (((Core_DBValue__UInt32) srcValue) . GetUInt32());
			return fendevio.lib.com.HResultCode.S_OK;
		}
	}


	/// <summary>
	/// Converter-lookup service for byte arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Byte : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Byte ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Byte Instance =
		new Core_DBValueSvc__Array_Byte();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Byte to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Byte.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for single-precision arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Single : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Single ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Single Instance =
		new Core_DBValueSvc__Array_Single();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Single to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Single.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for Boolean arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Boolean : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Boolean ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Boolean Instance =
		new Core_DBValueSvc__Array_Boolean();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Boolean to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Boolean.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for signed-byte arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_SByte : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_SByte ()
		{
		}
		public static readonly Core_DBValueSvc__Array_SByte Instance =
		new Core_DBValueSvc__Array_SByte();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the SByte to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_SByte.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for 16-bit integer arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Int16 : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Int16 ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Int16 Instance =
		new Core_DBValueSvc__Array_Int16();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Int16 to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Int16.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for IDispatch arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_IDispatch : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_IDispatch ()
		{
		}
		public static readonly Core_DBValueSvc__Array_IDispatch Instance =
		new Core_DBValueSvc__Array_IDispatch();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the IDispatch to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_IDispatch.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for 32-bit integer arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Int32 : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Int32 ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Int32 Instance =
		new Core_DBValueSvc__Array_Int32();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Int32 to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Int32.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for 64-bit integer arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Int64 : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Int64 ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Int64 Instance =
		new Core_DBValueSvc__Array_Int64();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Int64 to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Int64.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for decimal arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Decimal : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Decimal ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Decimal Instance =
		new Core_DBValueSvc__Array_Decimal();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Decimal to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Decimal.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for double-precision arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Double : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Double ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Double Instance =
		new Core_DBValueSvc__Array_Double();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Double to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Double.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for string arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_String : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_String ()
		{
		}
		public static readonly Core_DBValueSvc__Array_String Instance =
		new Core_DBValueSvc__Array_String();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the String to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_String.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for IUnknown arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_IUnknown : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_IUnknown ()
		{
		}
		public static readonly Core_DBValueSvc__Array_IUnknown Instance =
		new Core_DBValueSvc__Array_IUnknown();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the IUnknown to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_IUnknown.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for object arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Object : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Object ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Object Instance =
		new Core_DBValueSvc__Array_Object();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Object to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Object.to_array);
		}
	}

	/// <summary>
	/// Converter-lookup service for Guid arrays.
	/// </summary>
	internal sealed class
	Core_DBValueSvc__Array_Guid : Core_DBValueSvc
	{
		private
		Core_DBValueSvc__Array_Guid ()
		{
		}
		public static readonly Core_DBValueSvc__Array_Guid Instance =
		new Core_DBValueSvc__Array_Guid();
		public override Core_DBValueCvt
		GetConverterTo(Core_DBValueID destTypeID)
		{
			// Like every array service here, it returns the map's answer unchanged.
			return tagCvtData.sm_CvtMap.Get(destTypeID);
		}
		private static class
		tagCvtData
		{
			/// <summary>
			/// Built from the Guid to_array table.
			/// </summary>
			public static readonly Core_DBValueCvtMap sm_CvtMap =
			new Core_DBValueCvtMap (null
			                        , Core_DBValueCvt_Array_Guid.to_array);
		}
	}


}
