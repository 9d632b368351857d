using System;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Zero values of the numeric types.
public static class NumericLimits
{
    public const int Int32__Zero = 0;

    /// <summary>
    /// Zero of the sample's type, e.g. for a loop counter declared like its limit.
    /// </summary>
    public static T GetZeroValue<T>( T sample ) where T : struct
    {
        return default( T );
    }
} // class NumericLimits
////////////////////////////////////////////////////////////////////////////////
/// Signed to unsigned of the same width; a negative value is an overflow error.
public static class ToUnsigned
{
    public static ushort Exec( short value )
    {
        if ( value < 0 )
            Helper__ThrowError( value, typeof( short ), typeof( ushort ) );
        return (ushort)value;
    }

    public static uint Exec( int value )
    {
        if ( value < 0 )
            Helper__ThrowError( value, typeof( int ), typeof( uint ) );
        return (uint)value;
    }

    public static ulong Exec( long value )
    {
        if ( value < 0 )
            Helper__ThrowError( value, typeof( long ), typeof( ulong ) );
        return (ulong)value;
    }

    private static void Helper__ThrowError( long value, Type source_type, Type target_type )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.ToUnsigned, ste_err_msg_id.cant_convert_signed_to_unsigned_type_3 );
        err_rec.push( value ).push( source_type ).push( target_type );
        throw_sys_error.overflow( err_rec );
    }
} // class ToUnsigned
////////////////////////////////////////////////////////////////////////////////
/// A count (never negative) as its unsigned type; see ToUnsigned.
public static class RemoveNumericSign
{
    public static uint Exec( int value ) { return ToUnsigned.Exec( value ); }

    public static ulong Exec( long value ) { return ToUnsigned.Exec( value ); }
} // class RemoveNumericSign
////////////////////////////////////////////////////////////////////////////////
/// Narrowing conversions that check the range; a value that does not fit is an overflow error.
public static class NumericCast
{
    public static void Exec( out int result, long value )
    {
        if ( value < int.MinValue || value > int.MaxValue )
            Helper__ThrowError( value, typeof( int ) );
        result = (int)value;
    }

    public static void Exec( out int result, ulong value )
    {
        if ( value > int.MaxValue )
            Helper__ThrowError( value, typeof( int ) );
        result = (int)value;
    }

    public static void Exec( out uint result, long value )
    {
        if ( value < 0 || value > uint.MaxValue )
            Helper__ThrowError( value, typeof( uint ) );
        result = (uint)value;
    }

    public static void Exec( out uint result, ulong value )
    {
        if ( value > uint.MaxValue )
            Helper__ThrowError( value, typeof( uint ) );
        result = (uint)value;
    }

    public static void Exec( out uint result, nuint value )
    {
        Exec( out result, (ulong)value );
    }

    public static void Exec( out long result, ulong value )
    {
        if ( value > long.MaxValue )
            Helper__ThrowError( value, typeof( long ) );
        result = (long)value;
    }

    private static void Helper__ThrowError( object value, Type target_type )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.common, ste_err_msg_id.cant_convert_to_3 );
        err_rec.push_object( value ).push( value.GetType() ).push( target_type );
        throw_sys_error.overflow( err_rec );
    }
} // class NumericCast
////////////////////////////////////////////////////////////////////////////////
/// Rounds a memory size or offset up to a multiple of align (a power of two).
public static class AlignMemSize
{
    /// <summary>
    /// false, with x unchanged, when the rounded value would pass UIntPtrUtils.MaxValue.
    /// </summary>
    public static bool Exec( ref ulong x, uint align )
    {
        if ( align <= 1 )
            return true;

        ulong rest = x % align;

        if ( rest == 0 )
            return true;

        ulong add = align - rest;

        if ( UIntPtrUtils.MaxValue - x < add )
            return false;

        x += add;
        return true;
    }

    public static bool Exec( ref nuint x, uint align )
    {
        ulong v = x;

        if ( !Exec( ref v, align ) )
            return false;

        x = (nuint)v;
        return true;
    }
} // class AlignMemSize
////////////////////////////////////////////////////////////////////////////////
/// Parts of System.Decimal and of the native DECIMAL (scale byte, sign byte 0x80 = negative).
public static class DecimalUtils
{
    private const byte c_DECIMAL_NEG = 0x80;

    /// <summary>
    /// The scale from the flags word of decimal.GetBits (bits 16-23).
    /// </summary>
    public static byte ExtractScale_FromInt32( int flags )
    {
        return (byte)((flags >> 16) & 0xFF);
    }

    /// <summary>
    /// The native sign byte from the flags word of decimal.GetBits (bit 31).
    /// </summary>
    public static byte ExtractSign_FromInt32( int flags )
    {
        return (flags < 0) ? c_DECIMAL_NEG : (byte)0;
    }

    public static bool SignIsNeg( byte sign )
    {
        return (sign & c_DECIMAL_NEG) != 0;
    }

    public static byte GetScale( decimal value )
    {
        return ExtractScale_FromInt32( decimal.GetBits( value )[3] );
    }

    /// <summary>
    /// Count of significant digits of the 96-bit integer part of the value, at least the scale
    /// and at least 1: 12.340m gives 5, 0.001m gives 3, 0m gives 1.
    /// </summary>
    public static byte GetPrecision( decimal value )
    {
        int[] bits = decimal.GetBits( value );
        byte scale = ExtractScale_FromInt32( bits[3] );

        decimal mantissa = new decimal( bits[0], bits[1], bits[2], false, 0 );

        byte digits = 0;
        while ( mantissa >= 1m )
        {
            mantissa = decimal.Truncate( mantissa / 10m );
            ++digits;
        }

        if ( digits < scale )
            digits = scale;

        if ( digits == 0 )
            digits = 1;

        return digits;
    }
} // class DecimalUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
