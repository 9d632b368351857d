/*
 * Enumerates variant and OLE DB type codes as 16-bit values. Base types sit in the low range, and
 * four flag bits, VECTOR, ARRAY, BYREF and RESERVED, sit in bits 12 to 15. A full code is read by
 * masking off the flag bits to get the base type and then testing each flag. The combined members
 * are just precomputed ORs of a flag with a base type, and the DBTYPE_ names repeat existing
 * values, so one number often has several names and a lookup from value to name cannot tell the
 * aliases apart.
 */
using System;

namespace fendevio.lib.oledb
{
////////////////////////////////////////////////////////////////////////////////
public enum DBTypeCode
: ushort
{
//
// should be the same as VARENUM from Variant.h
// http://msdn2.microsoft.com/en-us/library/cc237865.aspx
// basically. VARIANT.VT_* types are the same. and also oledb.DBTypeCode.*
//
    // type flags are applied to the enumerated values to determine the actual.
    // result type.
    // DBTypeCode.I2 | DBTypeCode.BYREF
    // means a reference to a 16-bit raw value, or
    // 2 | 0x4000 = 0x4002 = 16,386 
    //
    EMPTY               = 0,
    /// <summary>
    /// EMPTY is 0, which is also default(DBTypeCode), so an uninitialised field or a zeroed struct
    /// reads as EMPTY rather than as any real type.
    /// </summary>
    NULL                = 1,
    I2                  = 2,
    I4                  = 3,
    R4                  = 4,
    R8                  = 5,
    CY                  = 0x6,   //  Currency (64 bit)
    DATE                = 0x7,   //  Date
    BSTR                = 0x8,   //  BSTR (wide string)
    IDISPATCH           = 0x9,   //  IDispatch pointer
    ERROR               = 0xa,   //  SCODE, HRESULT code
    BOOL                = 0xb,   //  Boolean (true = VARIANT_TRUE, or false = VARIANT_FALSE)
    VARIANT             = 0xc,   //  VARIANT
    IUNKNOWN            = 0xd,   //  IUnknown pointer
    DECIMAL             = 0xe,   //  Decimal (128 bits)
    
    /// <summary>
    /// There is no member with the value 0xf, and none for 0x16 to 0x3f. Casting such a number to
    /// DBTypeCode still succeeds, but Enum.IsDefined returns false for it and ToString prints the
    /// bare number.
    /// </summary>
    I1                  = 0x10,  //  Signed char
    UI1                 = 0x11,  //  Unsigned char ("byte") (8 bits)
    UI2                 = 0x12,  //  Unsigned short (16 bits)
    UI4                 = 0x13,  //  Unsigned int (32 bits)
    I8                  = 0x14,  //  64 bit int
    UI8                 = 0x15,  //  Unsigned 64 bit int

//
// MDAC Custom Types
//
    FILETIME            = 64,
    GUID                = 72,
    BYTES               = 128,
    STR                 = 129,
    WSTR                = 130,
    NUMERIC             = 131,
    UDT                 = 132,
    DBDATE              = 133,
    DBTIME              = 134,
    DBTIMESTAMP         = 135,
    HCHAPTER            = 136,
    PROPVARIANT         = 138,
    VARNUMERIC          = 139,
    XML                 = 141,
    DBTIME2             = 145,
    DBTIMESTAMPOFFSET   = 146,
    
//
    VECTOR              = 0x1000,   //  flags, not a real type.
    ARRAY               = 0x2000,
    BYREF               = 0x4000,
    /// <summary>
    /// RESERVED is the top bit of the ushort, and no combined member below sets it.
    /// </summary>
    RESERVED            = 0x8000,
    /// <summary>
    /// Each BYREF_ member is its base code with bit 14 set. For example, BYREF_I2 is 0x4000 | 2 =
    /// 0x4002, and BYREF_DBTIMESTAMPOFFSET is 0x4000 | 0x92 = 0x4092. Clearing bit 14 gives back
    /// the plain base member.
    /// </summary>
    BYREF_I2            = BYREF | I2,
    BYREF_I4            = BYREF | I4,
    BYREF_R4            = BYREF | R4,
    BYREF_R8            = BYREF | R8,
    BYREF_CY            = BYREF | CY,
    BYREF_DATE          = BYREF | DATE,
    BYREF_BSTR          = BYREF | BSTR,
    BYREF_IDISPATCH     = BYREF | IDISPATCH,
    BYREF_ERROR         = BYREF | ERROR,
    BYREF_BOOL          = BYREF | BOOL,
    BYREF_VARIANT       = BYREF | VARIANT,
    BYREF_IUNKNOWN      = BYREF | IUNKNOWN,
    BYREF_DECIMAL       = BYREF | DECIMAL,
    BYREF_UI1           = BYREF | UI1,
    BYREF_I1            = BYREF | I1,
    BYREF_UI2           = BYREF | UI2,
    BYREF_UI4           = BYREF | UI4,
    BYREF_I8            = BYREF | I8,
    BYREF_UI8           = BYREF | UI8,
    BYREF_FILETIME      = BYREF | FILETIME,
    BYREF_GUID          = BYREF | GUID,
    BYREF_BYTES         = BYREF | BYTES,
    BYREF_STR           = BYREF | STR,
    BYREF_WSTR          = BYREF | WSTR,
    BYREF_NUMERIC       = BYREF | NUMERIC,
    BYREF_UDT           = BYREF | UDT,
    BYREF_DBDATE        = BYREF | DBDATE,
    BYREF_DBTIME        = BYREF | DBTIME,
    BYREF_DBTIMESTAMP   = BYREF | DBTIMESTAMP,
    BYREF_HCHAPTER      = BYREF | HCHAPTER,
    BYREF_PROPVARIANT   = BYREF | PROPVARIANT,
    BYREF_VARNUMERIC    = BYREF | VARNUMERIC,
    BYREF_XML           = BYREF | XML,
    BYREF_DBTIME2       = BYREF | DBTIME2,
    BYREF_DBTIMESTAMPOFFSET = BYREF | DBTIMESTAMPOFFSET,

    /// <summary>
    /// Each ARRAY_ member is its base code with bit 13 set. For example, ARRAY_R4 is 0x2000 | 4 =
    /// 0x2004, and ARRAY_GUID is 0x2000 | 72 = 0x2048. Because the flag and the base never share
    /// bits, the OR here behaves like an addition.
    /// </summary>
    ARRAY_I2            = ARRAY | I2,
    ARRAY_I4            = ARRAY | I4,
    ARRAY_R4            = ARRAY | R4,
    ARRAY_R8            = ARRAY | R8,
    ARRAY_CY            = ARRAY | CY,
    ARRAY_DATE          = ARRAY | DATE,
    ARRAY_BSTR          = ARRAY | BSTR,
    ARRAY_IDISPATCH     = ARRAY | IDISPATCH,
    ARRAY_ERROR         = ARRAY | ERROR,
    ARRAY_BOOL          = ARRAY | BOOL,
    ARRAY_VARIANT       = ARRAY | VARIANT,
    ARRAY_IUNKNOWN      = ARRAY | IUNKNOWN,
    ARRAY_DECIMAL       = ARRAY | DECIMAL,
    ARRAY_UI1           = ARRAY | UI1,
    ARRAY_I1            = ARRAY | I1,
    ARRAY_UI2           = ARRAY | UI2,
    ARRAY_UI4           = ARRAY | UI4,
    ARRAY_I8            = ARRAY | I8,
    ARRAY_UI8           = ARRAY | UI8,
    ARRAY_FILETIME      = ARRAY | FILETIME,
    ARRAY_GUID          = ARRAY | GUID,
    ARRAY_BYTES         = ARRAY | BYTES,
    ARRAY_STR           = ARRAY | STR,
    ARRAY_WSTR          = ARRAY | WSTR,
    ARRAY_NUMERIC       = ARRAY | NUMERIC,
    ARRAY_UDT           = ARRAY | UDT,
    ARRAY_DBDATE        = ARRAY | DBDATE,
    ARRAY_DBTIME        = ARRAY | DBTIME,
    ARRAY_DBTIMESTAMP   = ARRAY | DBTIMESTAMP,
    ARRAY_HCHAPTER      = ARRAY | HCHAPTER,
    ARRAY_PROPVARIANT   = ARRAY | PROPVARIANT,
    ARRAY_VARNUMERIC    = ARRAY | VARNUMERIC,
    ARRAY_XML           = ARRAY | XML,
    ARRAY_DBTIME2       = ARRAY | DBTIME2,
    ARRAY_DBTIMESTAMPOFFSET = ARRAY | DBTIMESTAMPOFFSET,

    /// <summary>
    /// Both BYREF and ARRAY are set here. For example, BYREF_ARRAY_I4 is 0x4000 | 0x2000 | 3 =
    /// 0x6003. Clearing BYREF gives ARRAY_I4 (0x2003), and clearing ARRAY gives BYREF_I4 (0x4003).
    /// </summary>
    BYREF_ARRAY_I2            = BYREF | ARRAY | I2,
    BYREF_ARRAY_I4            = BYREF | ARRAY | I4,
    BYREF_ARRAY_R4            = BYREF | ARRAY | R4,
    BYREF_ARRAY_R8            = BYREF | ARRAY | R8,
    BYREF_ARRAY_CY            = BYREF | ARRAY | CY,
    BYREF_ARRAY_DATE          = BYREF | ARRAY | DATE,
    BYREF_ARRAY_BSTR          = BYREF | ARRAY | BSTR,
    BYREF_ARRAY_IDISPATCH     = BYREF | ARRAY | IDISPATCH,
    BYREF_ARRAY_ERROR         = BYREF | ARRAY | ERROR,
    BYREF_ARRAY_BOOL          = BYREF | ARRAY | BOOL,
    BYREF_ARRAY_VARIANT       = BYREF | ARRAY | VARIANT,
    BYREF_ARRAY_IUNKNOWN      = BYREF | ARRAY | IUNKNOWN,
    BYREF_ARRAY_DECIMAL       = BYREF | ARRAY | DECIMAL,
    BYREF_ARRAY_UI1           = BYREF | ARRAY | UI1,
    BYREF_ARRAY_I1            = BYREF | ARRAY | I1,
    BYREF_ARRAY_UI2           = BYREF | ARRAY | UI2,
    BYREF_ARRAY_UI4           = BYREF | ARRAY | UI4,
    BYREF_ARRAY_I8            = BYREF | ARRAY | I8,
    BYREF_ARRAY_UI8           = BYREF | ARRAY | UI8,
    BYREF_ARRAY_FILETIME      = BYREF | ARRAY | FILETIME,
    BYREF_ARRAY_GUID          = BYREF | ARRAY | GUID,
    BYREF_ARRAY_BYTES         = BYREF | ARRAY | BYTES,
    BYREF_ARRAY_STR           = BYREF | ARRAY | STR,
    BYREF_ARRAY_WSTR          = BYREF | ARRAY | WSTR,
    BYREF_ARRAY_NUMERIC       = BYREF | ARRAY | NUMERIC,
    BYREF_ARRAY_UDT           = BYREF | ARRAY | UDT,
    BYREF_ARRAY_DBDATE        = BYREF | ARRAY | DBDATE,
    BYREF_ARRAY_DBTIME        = BYREF | ARRAY | DBTIME,
    BYREF_ARRAY_DBTIMESTAMP   = BYREF | ARRAY | DBTIMESTAMP,
    BYREF_ARRAY_HCHAPTER      = BYREF | ARRAY | HCHAPTER,
    BYREF_ARRAY_PROPVARIANT   = BYREF | ARRAY | PROPVARIANT,
    BYREF_ARRAY_VARNUMERIC    = BYREF | ARRAY | VARNUMERIC,
    BYREF_ARRAY_XML           = BYREF | ARRAY | XML,
    BYREF_ARRAY_DBTIME2       = BYREF | ARRAY | DBTIME2,
    BYREF_ARRAY_DBTIMESTAMPOFFSET = BYREF | ARRAY | DBTIMESTAMPOFFSET,

    /// <summary>
    /// VECTOR uses bit 12, so VECTOR_UI1 is 0x1000 | 0x11 = 0x1011. VECTOR and ARRAY are separate
    /// bits, so a raw code could carry both, but no member of this enum names that mix.
    /// </summary>
    VECTOR_I2            = VECTOR | I2,
    VECTOR_I4            = VECTOR | I4,
    VECTOR_R4            = VECTOR | R4,
    VECTOR_R8            = VECTOR | R8,
    VECTOR_CY            = VECTOR | CY,
    VECTOR_DATE          = VECTOR | DATE,
    VECTOR_BSTR          = VECTOR | BSTR,
    VECTOR_IDISPATCH     = VECTOR | IDISPATCH,
    VECTOR_ERROR         = VECTOR | ERROR,
    VECTOR_BOOL          = VECTOR | BOOL,
    VECTOR_VARIANT       = VECTOR | VARIANT,
    VECTOR_IUNKNOWN      = VECTOR | IUNKNOWN,
    VECTOR_DECIMAL       = VECTOR | DECIMAL,
    VECTOR_UI1           = VECTOR | UI1,
    VECTOR_I1            = VECTOR | I1,
    VECTOR_UI2           = VECTOR | UI2,
    VECTOR_UI4           = VECTOR | UI4,
    VECTOR_I8            = VECTOR | I8,
    VECTOR_UI8           = VECTOR | UI8,
    VECTOR_FILETIME      = VECTOR | FILETIME,
    VECTOR_GUID          = VECTOR | GUID,
    VECTOR_BYTES         = VECTOR | BYTES,
    VECTOR_STR           = VECTOR | STR,
    VECTOR_WSTR          = VECTOR | WSTR,
    VECTOR_NUMERIC       = VECTOR | NUMERIC,
    VECTOR_UDT           = VECTOR | UDT,
    VECTOR_DBDATE        = VECTOR | DBDATE,
    VECTOR_DBTIME        = VECTOR | DBTIME,
    VECTOR_DBTIMESTAMP   = VECTOR | DBTIMESTAMP,
    VECTOR_HCHAPTER      = VECTOR | HCHAPTER,
    VECTOR_PROPVARIANT   = VECTOR | PROPVARIANT,
    VECTOR_VARNUMERIC    = VECTOR | VARNUMERIC,
    VECTOR_XML           = VECTOR | XML,
    VECTOR_DBTIME2       = VECTOR | DBTIME2,
    VECTOR_DBTIMESTAMPOFFSET = VECTOR | DBTIMESTAMPOFFSET,

    /// <summary>
    /// These are built from the VECTOR_ members rather than from VECTOR and the base, and the
    /// result is the same. For example, BYREF_VECTOR_I8 is 0x4000 | (0x1000 | 0x14) = 0x5014, which
    /// has both flags and the base 0x14.
    /// </summary>
    BYREF_VECTOR_I2            = BYREF | VECTOR_I2,
    BYREF_VECTOR_I4            = BYREF | VECTOR_I4,
    BYREF_VECTOR_R4            = BYREF | VECTOR_R4,
    BYREF_VECTOR_R8            = BYREF | VECTOR_R8,
    BYREF_VECTOR_CY            = BYREF | VECTOR_CY,
    BYREF_VECTOR_DATE          = BYREF | VECTOR_DATE,
    BYREF_VECTOR_BSTR          = BYREF | VECTOR_BSTR,
    BYREF_VECTOR_IDISPATCH     = BYREF | VECTOR_IDISPATCH,
    BYREF_VECTOR_ERROR         = BYREF | VECTOR_ERROR,
    BYREF_VECTOR_BOOL          = BYREF | VECTOR_BOOL,
    BYREF_VECTOR_VARIANT       = BYREF | VECTOR_VARIANT,
    BYREF_VECTOR_IUNKNOWN      = BYREF | VECTOR_IUNKNOWN,
    BYREF_VECTOR_DECIMAL       = BYREF | VECTOR_DECIMAL,
    BYREF_VECTOR_UI1           = BYREF | VECTOR_UI1,
    BYREF_VECTOR_I1            = BYREF | VECTOR_I1,
    BYREF_VECTOR_UI2           = BYREF | VECTOR_UI2,
    BYREF_VECTOR_UI4           = BYREF | VECTOR_UI4,
    BYREF_VECTOR_I8            = BYREF | VECTOR_I8,
    BYREF_VECTOR_UI8           = BYREF | VECTOR_UI8,
    BYREF_VECTOR_FILETIME      = BYREF | VECTOR_FILETIME,
    BYREF_VECTOR_GUID          = BYREF | VECTOR_GUID,
    BYREF_VECTOR_BYTES         = BYREF | VECTOR_BYTES,
    BYREF_VECTOR_STR           = BYREF | VECTOR_STR,
    BYREF_VECTOR_WSTR          = BYREF | VECTOR_WSTR,
    BYREF_VECTOR_NUMERIC       = BYREF | VECTOR_NUMERIC,
    BYREF_VECTOR_UDT           = BYREF | VECTOR_UDT,
    BYREF_VECTOR_DBDATE        = BYREF | VECTOR_DBDATE,
    BYREF_VECTOR_DBTIME        = BYREF | VECTOR_DBTIME,
    BYREF_VECTOR_DBTIMESTAMP   = BYREF | VECTOR_DBTIMESTAMP,
    BYREF_VECTOR_HCHAPTER      = BYREF | VECTOR_HCHAPTER,
    BYREF_VECTOR_PROPVARIANT   = BYREF | VECTOR_PROPVARIANT,
    BYREF_VECTOR_VARNUMERIC    = BYREF | VECTOR_VARNUMERIC,
    BYREF_VECTOR_XML           = BYREF | VECTOR_XML,
    BYREF_VECTOR_DBTIME2       = BYREF | VECTOR_DBTIME2,
    BYREF_VECTOR_DBTIMESTAMPOFFSET = BYREF | VECTOR_DBTIMESTAMPOFFSET,
    /// <summary>
    /// The same codes under their oledb.h names.
    /// </summary>
    DBTYPE_I1 = I1, DBTYPE_I2 = I2, DBTYPE_I4 = I4, DBTYPE_I8 = I8, DBTYPE_UI2 = UI2, DBTYPE_UI4 = UI4, DBTYPE_UI8 = UI8, DBTYPE_R8 = R8,
    DBTYPE_BOOL = BOOL, DBTYPE_BSTR = BSTR, DBTYPE_WSTR = WSTR, DBTYPE_BYTES = BYTES, DBTYPE_GUID = GUID, DBTYPE_DECIMAL = DECIMAL, DBTYPE_VARIANT = VARIANT,
    DBTYPE_DBDATE = DBDATE, DBTYPE_DBTIME2 = DBTIME2, DBTYPE_DBTIMESTAMPOFFSET = DBTIMESTAMPOFFSET, DBTYPE_ARRAY = ARRAY, DBTYPE_BYREF = BYREF,
    DBTYPE_ARRAY_R4 = ARRAY_R4, DBTYPE_ARRAY_R8 = ARRAY_R8, DBTYPE_ARRAY_UI1 = ARRAY_UI1, DBTYPE_ARRAY_UI2 = ARRAY_UI2, DBTYPE_ARRAY_IDISPATCH = ARRAY_IDISPATCH, DBTYPE_ARRAY_IUNKNOWN = ARRAY_IUNKNOWN
}
////////////////////////////////////////////////////////////////////////////////
} /// namespace fendevio.lib.oledb
