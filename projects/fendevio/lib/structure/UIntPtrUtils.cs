/*
 * Pointer-sized integer limits are fixed once per process. Each static constructor picks the
 * 32-bit or 64-bit provider by IntPtr.Size or UIntPtr.Size and copies its limits into readonly
 * fields; any other size goes to an error helper. The conversion and arithmetic methods compare
 * against these fields before they cast or compute, so a value that does not fit, or a sum,
 * product or address past the limit, is reported as an overflow error through an error record.
 * Each check is written so that it cannot overflow itself, by subtracting from or dividing the
 * limit rather than adding or multiplying first.
 */
using System;

using fendevio.lib.com;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Limits of IntPtr/UIntPtr in a 32-bit and in a 64-bit process.
internal sealed class IntPtrUtils__provider__32 : IntPtrUtils__provider
{
    public Type BaseNumericType { get { return typeof( int ); } }
    /// <summary>
    /// The limits are widened to long; IntPtrUtils copies them when it initializes.
    /// </summary>
    public long MaxValue { get { return int.MaxValue; } }
    public long MinValue { get { return int.MinValue; } }
} // class IntPtrUtils__provider__32

internal sealed class IntPtrUtils__provider__64 : IntPtrUtils__provider
{
    public Type BaseNumericType { get { return typeof( long ); } }
    public long MaxValue { get { return long.MaxValue; } }
    public long MinValue { get { return long.MinValue; } }
} // class IntPtrUtils__provider__64

internal sealed class UIntPtrUtils__provider__32 : UIntPtrUtils__provider
{
    public Type BaseNumericType { get { return typeof( uint ); } }
    /// <summary>
    /// uint.MaxValue widened to ulong; in a 32-bit process UIntPtrUtils.MaxValue takes this value,
    /// so every unsigned check in this file uses 4294967295 there.
    /// </summary>
    public ulong MaxValue { get { return uint.MaxValue; } }
    public ulong MinValue { get { return uint.MinValue; } }
} // class UIntPtrUtils__provider__32

internal sealed class UIntPtrUtils__provider__64 : UIntPtrUtils__provider
{
    public Type BaseNumericType { get { return typeof( ulong ); } }
    public ulong MaxValue { get { return ulong.MaxValue; } }
    public ulong MinValue { get { return ulong.MinValue; } }
} // class UIntPtrUtils__provider__64
////////////////////////////////////////////////////////////////////////////////
/// Checked conversions and arithmetic for pointer-sized signed values (nint). A "numeric" value is
/// the same value as long.
public static class IntPtrUtils
{
    public const nint Zero = 0;

    /// <summary>
    /// Set once by the static constructor from the provider that matches IntPtr.Size.
    /// </summary>
    public static readonly long MaxValue;
    public static readonly long MinValue;

    static IntPtrUtils()
    {
        IntPtrUtils__provider provider = null;

        // Any size other than 4 or 8 goes to the error helper; an exception raised inside a static
        // constructor reaches the caller as a TypeInitializationException on first use of the
        // class.
        if ( IntPtr.Size == 4 )
            provider = new IntPtrUtils__provider__32();
        else if ( IntPtr.Size == 8 )
            provider = new IntPtrUtils__provider__64();
        else
            Helper__ThrowError__UnsupportedSize( ste_err_src_id.IntPtrUtils__data, typeof( IntPtr ) );

        MaxValue = provider.MaxValue;
        MinValue = provider.MinValue;
    }

    public static long ToNumeric( this nint value ) { return value; }

    public static nint ToIntPtr( this long value )
    {
        // In a 32-bit process 3000000000 exceeds MaxValue 2147483647, so it is reported here
        // instead of being truncated by the cast below.
        if ( value > MaxValue || value < MinValue )
            Helper__ThrowError__CantConvert( value, typeof( IntPtr ) );

        return (nint)value;
    }

    public static nint ToIntPtr( this int value ) { return value; }

    public static bool CanConvertToInt32( nint value )
    {
        // Widening to long makes the same comparison valid in both process sizes.
        long x = value;
        return x >= int.MinValue && x <= int.MaxValue;
    }

    // pointer + offset ---------------------------------------------------------
    /// <summary>
    /// The address moved by offset bytes; an address past the end of the address space is an
    /// overflow error.
    /// </summary>
    public static unsafe IntPtr Add( IntPtr ptr, ulong offset )
    {
        // The pointer is read as an unsigned address, so the check below treats the address space
        // as 0 through UIntPtrUtils.MaxValue.
        ulong address = (ulong)ptr.ToPointer();

        // Subtracting from the limit cannot overflow, unlike address + offset: in a 32-bit
        // process, address 0xFFFFFFF0 and offset 0x20 leave 0xF < 0x20, an error.
        if ( UIntPtrUtils.MaxValue - address < offset )
            Helper__ThrowError__Overflow( "Add", address, offset );

        return new IntPtr( (void*)(address + offset) );
    }

    public static IntPtr Add( IntPtr ptr, ushort offset ) { return Add( ptr, (ulong)offset ); }

    public static IntPtr Add( IntPtr ptr, uint offset ) { return Add( ptr, (ulong)offset ); }

    public static IntPtr Add( IntPtr ptr, UIntPtr offset ) { return Add( ptr, (ulong)offset ); }

    /// <summary>
    /// A negative offset moves the address down; below zero is an overflow error.
    /// </summary>
    public static unsafe IntPtr Add( IntPtr ptr, int offset )
    {
        // A non-negative offset reuses the unsigned overload and its end-of-space check.
        if ( offset >= 0 )
            return Add( ptr, (ulong)offset );

        ulong address = (ulong)ptr.ToPointer();
        // Negating as long keeps int.MinValue usable: -(long)-2147483648 is 2147483648, which int
        // negation could not hold.
        ulong down = (ulong)(-(long)offset);

        // An offset that would move below address zero is reported here.
        if ( address < down )
            Helper__ThrowError__Overflow( "Add", address, offset );

        return new IntPtr( (void*)(address - down) );
    }

    // errors -------------------------------------------------------------------
    internal static void Helper__ThrowError__UnsupportedSize( ste_err_src_id src_id, Type type )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.E_FAIL, src_id, ste_err_msg_id.unsupported_size_of_type_2 );
        // The message receives the type and the actual pointer size of the process.
        err_rec.push( type ).push( IntPtr.Size );
        throw_sys_error.invalid_operation( err_rec );
    }

    private static void Helper__ThrowError__CantConvert( object value, Type target_type )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.IntPtrUtils, ste_err_msg_id.cant_convert_to_3 );
        err_rec.push_object( value ).push( value.GetType() ).push( target_type );
        throw_sys_error.overflow( err_rec );
    }

    private static void Helper__ThrowError__Overflow( string operation, object a, object b )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.IntPtrUtils, ste_err_msg_id.arithmetic_overflow_3 );
        err_rec.push( operation ).push_object( a ).push_object( b );
        throw_sys_error.overflow( err_rec );
    }
} // class IntPtrUtils
////////////////////////////////////////////////////////////////////////////////
/// Checked conversions and arithmetic for pointer-sized unsigned values (nuint): sizes, counts and
/// offsets of native memory. A "numeric" value is the same value as ulong; MaxValue is the limit of
/// the process (uint.MaxValue in a 32-bit process).
public static class UIntPtrUtils
{
    public const nuint Zero = 0;

    public static readonly ulong MaxValue;

    static UIntPtrUtils()
    {
        UIntPtrUtils__provider provider = null;

        if ( UIntPtr.Size == 4 )
            provider = new UIntPtrUtils__provider__32();
        else if ( UIntPtr.Size == 8 )
            provider = new UIntPtrUtils__provider__64();
        else
            IntPtrUtils.Helper__ThrowError__UnsupportedSize( ste_err_src_id.UIntPtrUtils__data, typeof( UIntPtr ) );

        // In a 32-bit process this is uint.MaxValue, so ToUIntPtr, Add and Mult reject values that
        // fit a ulong but not a pointer.
        MaxValue = provider.MaxValue;
    }

    // conversions ----------------------------------------------------------------
    public static ulong ToNumeric( this nuint value ) { return value; }

    public static nuint ToUIntPtr( this ushort value ) { return value; }

    public static nuint ToUIntPtr( this uint value ) { return value; }

    public static nuint ToUIntPtr( this int value )
    {
        // Only the sign needs checking, because a non-negative int always fits in 32 bits.
        if ( value < 0 )
            Helper__ThrowError__SignedToUnsigned( value, typeof( int ) );

        return (uint)value;
    }

    public static nuint ToUIntPtr( this long value )
    {
        if ( value < 0 )
            Helper__ThrowError__SignedToUnsigned( value, typeof( long ) );

        // After the sign check the value goes through the ulong overload, which applies the
        // process limit; 5000000000 is rejected in a 32-bit process.
        return ToUIntPtr( (ulong)value );
    }

    public static nuint ToUIntPtr( this ulong value )
    {
        // This check ensures that the cast below loses no bits.
        if ( value > MaxValue )
            Helper__ThrowError__CantConvert( value );

        return (nuint)value;
    }

    public static bool CanConvertToInt32( nuint value ) { return (ulong)value <= int.MaxValue; }

    public static bool CanConvertToInt64( nuint value ) { return value <= long.MaxValue; }

    // arithmetic -----------------------------------------------------------------
    /// <summary>
    /// a + b; a result above MaxValue is an overflow error.
    /// </summary>
    public static nuint Add( nuint a, nuint b )
    {
        // MaxValue - a is the room left above a; in a 32-bit process a = 0xFFFFFFF0 and b = 0x20
        // leave 0xF < 0x20, an overflow.
        if ( MaxValue - a < b )
            Helper__ThrowError__Overflow( "Add", a, b );

        // The sum is formed in ulong, so in a 32-bit process it cannot wrap before the cast.
        return (nuint)(a + (ulong)b);
    }

    /// <summary>
    /// a * b; a result above MaxValue is an overflow error.
    /// </summary>
    public static nuint Mult( nuint a, nuint b )
    {
        // a == 0 is excluded to avoid dividing by zero, and its product is 0. Floor division is
        // exact here, because a * b fits exactly when b <= MaxValue / a; in a 32-bit process a = b
        // = 0x10000 gives 0xFFFF < 0x10000, an overflow.
        if ( a != 0 && MaxValue / a < b )
            Helper__ThrowError__Overflow( "Mult", a, b );

        return (nuint)(a * (ulong)b);
    }

    /// <summary>
    /// Count times element size, checked like Mult.
    /// </summary>
    public static nuint nMult( nuint count, nuint size )
    {
        // The count comes first and the element size second; the result is checked exactly like
        // Mult.
        return Mult( count, size );
    }

    // errors -------------------------------------------------------------------
    private static void Helper__ThrowError__SignedToUnsigned( long value, Type source_type )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.UIntPtrUtils, ste_err_msg_id.cant_convert_signed_to_unsigned_type_3 );
        err_rec.push( value ).push( source_type ).push( typeof( UIntPtr ) );
        throw_sys_error.overflow( err_rec );
    }

    private static void Helper__ThrowError__CantConvert( ulong value )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.UIntPtrUtils, ste_err_msg_id.cant_convert_to_3 );
        // The source type is always shown as ulong, because the long overload also forwards here
        // after its sign check.
        err_rec.push( value ).push( typeof( ulong ) ).push( typeof( UIntPtr ) );
        throw_sys_error.overflow( err_rec );
    }

    private static void Helper__ThrowError__Overflow( string operation, nuint a, nuint b )
    {
        t_structure_error_record err_rec = new t_structure_error_record( HResultCode.COR_E_OVERFLOW, ste_err_src_id.UIntPtrUtils, ste_err_msg_id.arithmetic_overflow_3 );
        err_rec.push( operation ).push( a ).push( b );
        throw_sys_error.overflow( err_rec );
    }
} // class UIntPtrUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
