/*
 * Declares an enum of type codes whose explicit values must not be renumbered. Every base member
 * except Empty and Null has an Array_ counterpart equal to 0x2000 plus its value; for instance
 * Array_VarChar is 0x2000 + 200 = 0x20c8.
 */
using System;

namespace fendevio.data.oledb
{
    /// <summary>
    /// The values have gaps, such as 15 and 22 to 63, so casting an arbitrary int to this enum can
    /// give a value with no name.
    /// </summary>
    public enum OleDbType
    {
        Empty = 0,
        Null = 1,
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        BStr = 8,
        IDispatch = 9,
        Error = 10,
        Boolean = 11,
        Variant = 12,
        IUnknown = 13,
        Decimal = 14,
        TinyInt = 16,
        UnsignedTinyInt = 17,
        UnsignedSmallInt = 18,
        UnsignedInt = 19,
        BigInt = 20,
        UnsignedBigInt = 21,
        Filetime = 64,
        Guid = 72,
        Binary = 128,
        Char = 129,
        WChar = 130,
        Numeric = 131,
        DBDate = 133,
        DBTime = 134,
        DBTimeStamp = 135,
        PropVariant = 138,
        VarNumeric = 139,
        Xml = 141,
        DBTime2 = 145,
        DBTimeStampOffset = 146,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203,
        VarBinary = 204,
        LongVarBinary = 205,
        /// <summary>
        /// No base value reaches 0x2000 (the largest is 205), so (value &amp; 0x2000) != 0
        /// separates the array members, and clearing that bit maps 0x2002 back to SmallInt.
        /// </summary>
        Array_SmallInt = 0x2002,
        Array_Integer = 0x2003,
        Array_Single = 0x2004,
        Array_Double = 0x2005,
        Array_Currency = 0x2006,
        Array_Date = 0x2007,
        Array_BStr = 0x2008,
        Array_IDispatch = 0x2009,
        Array_Error = 0x200a,
        Array_Boolean = 0x200b,
        Array_Variant = 0x200c,
        Array_IUnknown = 0x200d,
        Array_Decimal = 0x200e,
        Array_TinyInt = 0x2010,
        Array_UnsignedTinyInt = 0x2011,
        Array_UnsignedSmallInt = 0x2012,
        Array_UnsignedInt = 0x2013,
        Array_BigInt = 0x2014,
        Array_UnsignedBigInt = 0x2015,
        Array_Filetime = 0x2040,
        Array_Guid = 0x2048,
        Array_Binary = 0x2080,
        Array_Char = 0x2081,
        Array_WChar = 0x2082,
        Array_Numeric = 0x2083,
        Array_DBDate = 0x2085,
        Array_DBTime = 0x2086,
        Array_DBTimeStamp = 0x2087,
        Array_PropVariant = 0x208a,
        Array_VarNumeric = 0x208b,
        Array_Xml = 0x208d,
        Array_DBTime2 = 0x2091,
        Array_DBTimeStampOffset = 0x2092,
        Array_VarChar = 0x20c8,
        Array_LongVarChar = 0x20c9,
        Array_VarWChar = 0x20ca,
        Array_LongVarWChar = 0x20cb,
        Array_VarBinary = 0x20cc,
        Array_LongVarBinary = 0x20cd
    }
}
