/*
 * Converts a boolean database value into each numeric type and into bool, with true becoming 1 and
 * false becoming 0. Every converter is a stateless singleton reached through the to_simple table,
 * which a caller indexes by target type code. Each method first maps a NULL source to a null
 * result with S_OK, and only then casts the source to the boolean value class to read it. None of
 * these conversions can overflow, so every path returns S_OK and ctx is never read.
 */
using System;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues {
  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_SByte
    : Core_DBValueCvt_to_SByte
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_SByte Instance =
      new Core_DBValueCvt_Boolean_to_SByte();

    private Core_DBValueCvt_Boolean_to_SByte() {
    }

    /// <summary>
    /// Checks NULL before the cast because a NULL source is reported as null rather than read; a
    /// non-boolean source would throw InvalidCastException at the cast. For example, true gives
    /// (sbyte)1 and false gives (sbyte)0.
    /// </summary>
    public HResultCode to_SByte( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out sbyte? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( sbyte ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Byte
    : Core_DBValueCvt_to_Byte
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Byte Instance =
      new Core_DBValueCvt_Boolean_to_Byte();

    private Core_DBValueCvt_Boolean_to_Byte() {
    }

    /// <summary>
    /// Maps true to 1 and false to 0; both fit in byte, so the explicit cast from the int literal
    /// cannot lose anything.
    /// </summary>
    public HResultCode to_Byte( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out byte? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( byte ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Int16
    : Core_DBValueCvt_to_Int16
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Int16 Instance =
      new Core_DBValueCvt_Boolean_to_Int16();

    private Core_DBValueCvt_Boolean_to_Int16() {
    }

    /// <summary>
    /// Same 1/0 mapping; the cast narrows the int result of the conditional to short, which is
    /// exact for these two values.
    /// </summary>
    public HResultCode to_Int16( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out short? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( short ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Int32
    : Core_DBValueCvt_to_Int32
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Int32 Instance =
      new Core_DBValueCvt_Boolean_to_Int32();

    private Core_DBValueCvt_Boolean_to_Int32() {
    }

    /// <summary>
    /// No cast is needed here, because the conditional already yields an int: true gives 1, false
    /// gives 0.
    /// </summary>
    public HResultCode to_Int32( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out int? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Int64
    : Core_DBValueCvt_to_Int64
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Int64 Instance =
      new Core_DBValueCvt_Boolean_to_Int64();

    private Core_DBValueCvt_Boolean_to_Int64() {
    }

    /// <summary>
    /// The int result of the conditional widens implicitly to long, so true becomes 1L and false
    /// becomes 0L.
    /// </summary>
    public HResultCode to_Int64( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out long? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_UInt16
    : Core_DBValueCvt_to_UInt16
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_UInt16 Instance =
      new Core_DBValueCvt_Boolean_to_UInt16();

    private Core_DBValueCvt_Boolean_to_UInt16() {
    }

    /// <summary>
    /// Gives 1 or 0 as ushort; the explicit cast is required because an int expression does not
    /// convert implicitly to ushort.
    /// </summary>
    public HResultCode to_UInt16( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out ushort? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( ushort ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_UInt32
    : Core_DBValueCvt_to_UInt32
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_UInt32 Instance =
      new Core_DBValueCvt_Boolean_to_UInt32();

    private Core_DBValueCvt_Boolean_to_UInt32() {
    }

    /// <summary>
    /// Gives 1 or 0 as uint; the cast converts the int result, and both values are in range.
    /// </summary>
    public HResultCode to_UInt32( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out uint? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( uint ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_UInt64
    : Core_DBValueCvt_to_UInt64
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_UInt64 Instance =
      new Core_DBValueCvt_Boolean_to_UInt64();

    private Core_DBValueCvt_Boolean_to_UInt64() {
    }

    /// <summary>
    /// Gives 1 or 0 as ulong; the cast converts the int result, and neither value is negative.
    /// </summary>
    public HResultCode to_UInt64( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out ulong? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( ulong ) ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Single
    : Core_DBValueCvt_to_Single
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Single Instance =
      new Core_DBValueCvt_Boolean_to_Single();

    private Core_DBValueCvt_Boolean_to_Single() {
    }

    /// <summary>
    /// The int 1 or 0 converts implicitly to float, and both values are exact, so true yields 1.0f
    /// and false yields 0.0f.
    /// </summary>
    public HResultCode to_Single( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out float? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Double
    : Core_DBValueCvt_to_Double
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Double Instance =
      new Core_DBValueCvt_Boolean_to_Double();

    private Core_DBValueCvt_Boolean_to_Double() {
    }

    /// <summary>
    /// The int 1 or 0 converts implicitly to double, exactly, so true yields 1.0 and false yields
    /// 0.0.
    /// </summary>
    public HResultCode to_Double( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out double? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = ( srcValueValue ? 1 : 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Decimal
    : Core_DBValueCvt_to_Decimal
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Decimal Instance =
      new Core_DBValueCvt_Boolean_to_Decimal();

    private Core_DBValueCvt_Boolean_to_Decimal() {
    }

    /// <summary>
    /// Uses the decimal.One and decimal.Zero constants instead of the conditional expression that
    /// the other converters use, giving 1m or 0m.
    /// </summary>
    public HResultCode to_Decimal( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out decimal? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      if ( srcValueValue ) {
        resultValue = decimal.One;
      }
      else {
        resultValue = decimal.Zero;
      }
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Boolean_to_Boolean
    : Core_DBValueCvt_to_Boolean
    , Core_DBValueCvt {
    public static readonly Core_DBValueCvt_Boolean_to_Boolean Instance =
      new Core_DBValueCvt_Boolean_to_Boolean();

    private Core_DBValueCvt_Boolean_to_Boolean() {
    }

    /// <summary>
    /// Identity conversion: a present value is copied into the nullable result, and NULL still
    /// yields null with S_OK.
    /// </summary>
    public HResultCode to_Boolean( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out bool? resultValue ) {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      bool srcValueValue = ( ( Core_DBValue__Boolean ) srcValue ).GetBoolean();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal static class Core_DBValueCvt_Boolean {
    /// <summary>
    /// Indexed by target type code, from 0x00 through 0x1a, 27 slots in all; a null slot means no
    /// conversion from boolean exists for that code. Slots 0x01 to 0x0b and 0x0f are filled, so a
    /// lookup with code 0x0b returns the decimal converter. The order of entries must match the
    /// codes exactly, because a shifted entry would silently route a value to the wrong target
    /// type.
    /// </summary>
    public static readonly Core_DBValueCvt[] to_simple =
      new Core_DBValueCvt[] {
        /* 0000 */ null,
        /* 0001 - sbyte */ Core_DBValueCvt_Boolean_to_SByte.Instance,
        /* 0002 - Int16 */ Core_DBValueCvt_Boolean_to_Int16.Instance,
        /* 0003 - int */ Core_DBValueCvt_Boolean_to_Int32.Instance,
        /* 0004 - long */ Core_DBValueCvt_Boolean_to_Int64.Instance,
        /* 0005 - byte */ Core_DBValueCvt_Boolean_to_Byte.Instance,
        /* 0006 - UInt16 */ Core_DBValueCvt_Boolean_to_UInt16.Instance,
        /* 0007 - uint */ Core_DBValueCvt_Boolean_to_UInt32.Instance,
        /* 0008 - ulong */ Core_DBValueCvt_Boolean_to_UInt64.Instance,
        /* 0009 - float */ Core_DBValueCvt_Boolean_to_Single.Instance,
        /* 000a - double */ Core_DBValueCvt_Boolean_to_Double.Instance,
        /* 000b - decimal */ Core_DBValueCvt_Boolean_to_Decimal.Instance,
        /* 000c */ null,
        /* 000d */ null,
        /* 000e */ null,
        /* 000f - bool */ Core_DBValueCvt_Boolean_to_Boolean.Instance,
        /* 0010 */ null,
        /* 0011 */ null,
        /* 0012 */ null,
        /* 0013 */ null,
        /* 0014 */ null,
        /* 0015 */ null,
        /* 0016 */ null,
        /* 0017 */ null,
        /* 0018 */ null,
        /* 0019 */ null,
        /* 001a */ null,
      };
  }

  ////////////////////////////////////////////////////////////////////////
}
