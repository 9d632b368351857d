/*
 * Describes OLE DB data types through a bit-flag enum and two tables of per-type precision and
 * scale bytes. The DBTypeFlags members are combined with OR, and IsText_Mask covers both text bits
 * at once. In both tables, 0xFF (bNotDefined) marks a type that has no defined precision or scale.
 */
using System;

namespace fendevio.lib.oledb
{
////////////////////////////////////////////////////////////////////////////////
[Flags]
public enum DBTypeFlags
: int
{
    FixedLength                 = 0x0001,   // datatype has a fixed length
    VariableLength              = 0x0002,   // datatype has a variable length
    IsNotComObject              = 0x0004,

    FixedPrecisionDigit         = 0x0008,

    IsDigit                     = 0x0010,   // datatype is digital
    IsTextA                     = 0x0020,
    IsTextW                     = 0x0040,

    /// <summary>
    /// The mask is 0x20 | 0x40 = 0x60, so (flags &amp; IsText_Mask) != 0 is true when either text
    /// bit is set.
    /// </summary>
    IsText_Mask =
    IsTextA | IsTextW,

    /// <summary>
    /// No member has 0x0080 or 0x0800, so each Has* bit shifted left by four gives its HasFixed*
    /// partner. For example, Value_HasPrecision 0x0200 &lt;&lt; 4 is 0x2000, which is
    /// Value_HasFixedPrecision.
    /// </summary>
    Value_HasSize               = 0x0100,

    Value_HasPrecision          = 0x0200,

    Value_HasScale              = 0x0400,

    Value_HasFixedSize          = 0x1000, 

    Value_HasFixedPrecision     = 0x2000,

    Value_HasFixedScale         = 0x4000,
}
////////////////////////////////////////////////////////////////////////////////
public static class DBTypePrecisions
{
    public const byte bNotDefined = 0xFF;

    public const byte I1 = 3;
    public const byte I2 = 5;
    public const byte I4 = 10;
    public const byte I8 = 19;
    public const byte UI1 = 3;
    public const byte UI2 = 5;
    public const byte UI4 = 10;
    public const byte UI8 = 20;
    public const byte R4 = 7;
    public const byte R8 = 15;

    public const byte CY      = 19;
    /// <summary>
    /// The multiplier is 10 to the power of CY_FRACTION_PART_SCALE, that is 10^4 = 10000. A stored
    /// integer of 123456 therefore stands for 12.3456.
    /// </summary>
    public const int CY_FRACTION_PART_MULT = 10000;
    public const int CY_FRACTION_PART_SCALE = 4;

    public const byte DECIMAL = 29;
    public const byte NUMERIC = 39;
    /// <summary>
    /// This equals bNotDefined (0xFF), so a test against 0xFF cannot tell VARNUMERIC apart from an
    /// undefined precision.
    /// </summary>
    public const byte VARNUMERIC = 0xFF;

    public const byte TIMESTAMP = 29;
    public const byte TIMESTAMPOFFSET = 36;
    public const byte DBDATE = 10;
    public const byte DBTIME = 8;
    public const byte DBTIME2 = 18;
}
////////////////////////////////////////////////////////////////////////////////
public static class DBTypeScale
{
    public const byte bNotDefined = 0xFF;

    public const byte TIMESTAMP = 9;
    public const byte TIMESTAMPOFFSET = 9;
    public const byte DBDATE = 0;
    public const byte DBTIME = 0;
    public const byte DBTIME2 = 9;
}
////////////////////////////////////////////////////////////////////////////////
} /// namespace fendevio.lib.oledb
