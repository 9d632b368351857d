using System;
using fendevio.lib.com;

namespace fendevio.data.oledb.core.dbvalues {
  ////////////////////////////////////////////////////////////////////////

#if false // repeat of Core_DBValueCvt_Byte_to_SByte.cs, which is built
  internal sealed class Core_DBValueCvt_Byte_to_SByte
    : Core_DBValueCvt_to_SByte
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_SByte Instance =
      new Core_DBValueCvt_Byte_to_SByte();

    private Core_DBValueCvt_Byte_to_SByte()
    {
    }

    /// <summary>
    /// Converts an unsigned byte to sbyte under checked arithmetic.
    /// </summary>
    public HResultCode to_SByte( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out sbyte? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      // The cast assumes the source is a byte value; any other type throws InvalidCastException.
      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      // Checked cast: 0 to 127 convert unchanged, while 128 to 255 throw OverflowException instead
      // of wrapping, so 200 does not become -56.
      resultValue = checked( ( sbyte ) srcValueValue );
      return HResultCode.S_OK;
    }
  }
#endif

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Byte
    : Core_DBValueCvt_to_Byte
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Byte Instance =
      new Core_DBValueCvt_Byte_to_Byte();

    private Core_DBValueCvt_Byte_to_Byte()
    {
    }

    /// <summary>
    /// Identity conversion; NULL gives null with success.
    /// </summary>
    public HResultCode to_Byte( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out byte? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Int16
    : Core_DBValueCvt_to_Int16
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Int16 Instance =
      new Core_DBValueCvt_Byte_to_Int16();

    private Core_DBValueCvt_Byte_to_Int16()
    {
    }

    /// <summary>
    /// Widening conversion; every byte (0 to 255) fits in short, so no overflow check is needed.
    /// </summary>
    public HResultCode to_Int16( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out short? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Int32
    : Core_DBValueCvt_to_Int32
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Int32 Instance =
      new Core_DBValueCvt_Byte_to_Int32();

    private Core_DBValueCvt_Byte_to_Int32()
    {
    }

    /// <summary>
    /// Widening conversion; every byte fits, so this never fails.
    /// </summary>
    public HResultCode to_Int32( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out int? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Int64
    : Core_DBValueCvt_to_Int64
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Int64 Instance =
      new Core_DBValueCvt_Byte_to_Int64();

    private Core_DBValueCvt_Byte_to_Int64()
    {
    }

    /// <summary>
    /// Widening conversion; every byte fits, so this never fails.
    /// </summary>
    public HResultCode to_Int64( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out long? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Double
    : Core_DBValueCvt_to_Double
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Double Instance =
      new Core_DBValueCvt_Byte_to_Double();

    private Core_DBValueCvt_Byte_to_Double()
    {
    }

    /// <summary>
    /// Every value from 0 to 255 is exact in double.
    /// </summary>
    public HResultCode to_Double( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out double? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Decimal
    : Core_DBValueCvt_to_Decimal
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Decimal Instance =
      new Core_DBValueCvt_Byte_to_Decimal();

    private Core_DBValueCvt_Byte_to_Decimal()
    {
    }

    /// <summary>
    /// Exact widening conversion; 255 becomes 255m.
    /// </summary>
    public HResultCode to_Decimal( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out decimal? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = srcValueValue;
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal sealed class Core_DBValueCvt_Byte_to_Boolean
    : Core_DBValueCvt_to_Boolean
    , Core_DBValueCvt
  {
    /// <summary>
    /// Stateless converter exposed as one shared instance.
    /// </summary>
    public static readonly Core_DBValueCvt_Byte_to_Boolean Instance =
      new Core_DBValueCvt_Byte_to_Boolean();

    private Core_DBValueCvt_Byte_to_Boolean()
    {
    }

    /// <summary>
    /// Any nonzero byte is true, not only 1: both 2 and 255 become true, and 0 is false.
    /// </summary>
    public HResultCode to_Boolean( Core_DBValueCvtCtx ctx,
      Core_DBValue srcValue, out bool? resultValue )
    {
      if ( srcValue.IsDBNull() ) {
        resultValue = null;
        return HResultCode.S_OK;
      }

      byte srcValueValue = ( ( Core_DBValue__Byte ) srcValue ).GetByte();
      resultValue = ( srcValueValue != 0 );
      return HResultCode.S_OK;
    }
  }

  ////////////////////////////////////////////////////////////////////////

  internal static class Core_DBValueCvt_Byte
  {
    /// <summary>
    /// Indexed by target type code, in the same layout as the boolean table: slot 0x05 is byte and
    /// slot 0x0f is bool. A null slot means the conversion is unsupported. The slot order must
    /// match the codes exactly.
    /// </summary>
    public static readonly Core_DBValueCvt[] to_simple =
      new Core_DBValueCvt[] {
        /* 0000 */ null,
        /* 0001 - sbyte */ Core_DBValueCvt_Byte_to_SByte.Instance,
        /* 0002 - Int16 */ Core_DBValueCvt_Byte_to_Int16.Instance,
        /* 0003 - int */ Core_DBValueCvt_Byte_to_Int32.Instance,
        /* 0004 - long */ Core_DBValueCvt_Byte_to_Int64.Instance,
        /* 0005 - byte */ Core_DBValueCvt_Byte_to_Byte.Instance,
        /* 0006 - UInt16 */ Core_DBValueCvt_Byte_to_UInt16.Instance,
        /* 0007 - uint */ Core_DBValueCvt_Byte_to_UInt32.Instance,
        /* 0008 - ulong */ Core_DBValueCvt_Byte_to_UInt64.Instance,
        /* 0009 - float */ Core_DBValueCvt_Byte_to_Single.Instance,
        /* 000a - double */ Core_DBValueCvt_Byte_to_Double.Instance,
        /* 000b - decimal */ Core_DBValueCvt_Byte_to_Decimal.Instance,
        /* 000c */ null,
        /* 000d */ null,
        /* 000e */ null,
        /* 000f - bool */ Core_DBValueCvt_Byte_to_Boolean.Instance,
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
