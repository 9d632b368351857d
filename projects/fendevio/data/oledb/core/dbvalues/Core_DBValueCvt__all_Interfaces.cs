/*
 * Declares one conversion contract per target type, each extending Core_DBValueCvt with a single
 * method that takes a context and a source Core_DBValue, returns an HResult and hands back the
 * result through an out parameter. Value-type targets use nullable out types, so the out value can
 * carry null as well as a value, while the Array, Bytes, DataReader and String results are typed
 * object. Core_DBValueID then numbers the value kinds, forming each array kind by OR-ing the ARRAY
 * flag onto a scalar kind.
 */
using System;

namespace fendevio.data.oledb.core.dbvalues
{
    using HResult = fendevio.lib.com.HResultCode;

    /// <summary>
    /// The HResult carries the status, but C# still requires the out value to be assigned on every
    /// normal return, including those that report failure.
    /// </summary>
    interface Core_DBValueCvt_to_Array: Core_DBValueCvt
    { HResult to_Array(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue); }

    interface Core_DBValueCvt_to_Boolean: Core_DBValueCvt
    { HResult to_Boolean(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out bool? resultValue); }

    interface Core_DBValueCvt_to_Byte: Core_DBValueCvt
    { HResult to_Byte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out byte? resultValue); }

    /// <summary>
    /// Bytes, like Array, String and DataReader, is typed object rather than a concrete type, so
    /// callers cast the result to the type they expect.
    /// </summary>
    interface Core_DBValueCvt_to_Bytes: Core_DBValueCvt
    { HResult to_Bytes(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue); }

    interface Core_DBValueCvt_to_Char: Core_DBValueCvt
    { HResult to_Char(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out char? resultValue); }

    interface Core_DBValueCvt_to_DataReader: Core_DBValueCvt
    { HResult to_DataReader(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue); }

    interface Core_DBValueCvt_to_DateTime: Core_DBValueCvt
    { HResult to_DateTime(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out DateTime? resultValue); }

    interface Core_DBValueCvt_to_DateTimeOffset: Core_DBValueCvt
    { HResult to_DateTimeOffset(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out DateTimeOffset? resultValue); }

    interface Core_DBValueCvt_to_Decimal: Core_DBValueCvt
    { HResult to_Decimal(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out decimal? resultValue); }

    interface Core_DBValueCvt_to_Double: Core_DBValueCvt
    { HResult to_Double(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out double? resultValue); }

    interface Core_DBValueCvt_to_Guid: Core_DBValueCvt
    { HResult to_Guid(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Guid? resultValue); }

    interface Core_DBValueCvt_to_Int16: Core_DBValueCvt
    { HResult to_Int16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Int16? resultValue); }

    interface Core_DBValueCvt_to_Int32: Core_DBValueCvt
    { HResult to_Int32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Int32? resultValue); }

    interface Core_DBValueCvt_to_Int64: Core_DBValueCvt
    { HResult to_Int64(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Int64? resultValue); }

    interface Core_DBValueCvt_to_SByte: Core_DBValueCvt
    { HResult to_SByte(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out sbyte? resultValue); }

    interface Core_DBValueCvt_to_Single: Core_DBValueCvt
    { HResult to_Single(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out Single? resultValue); }

    interface Core_DBValueCvt_to_String: Core_DBValueCvt
    { HResult to_String(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out object resultValue); }

    interface Core_DBValueCvt_to_TimeSpan: Core_DBValueCvt
    { HResult to_TimeSpan(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out TimeSpan? resultValue); }

    interface Core_DBValueCvt_to_UInt16: Core_DBValueCvt
    { HResult to_UInt16(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out UInt16? resultValue); }

    interface Core_DBValueCvt_to_UInt32: Core_DBValueCvt
    { HResult to_UInt32(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out UInt32? resultValue); }

    interface Core_DBValueCvt_to_UInt64: Core_DBValueCvt
    { HResult to_UInt64(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out UInt64? resultValue); }

    /// <summary>
    /// UIntPtr is the only pointer-sized target, so the range it can hold is 32 bits in a 32-bit
    /// process and 64 bits in a 64-bit one.
    /// </summary>
    interface Core_DBValueCvt_to_UIntPtr: Core_DBValueCvt
    { HResult to_UIntPtr(Core_DBValueCvtCtx ctx, Core_DBValue srcValue, out UIntPtr? resultValue); }

    /// <summary>
    /// Scalar kinds run from 0x0001 to 0x001E with 0x000C unassigned, and all stay below the 0x2000
    /// ARRAY flag, so flag and kind never overlap. These numbers are not OleDbType values: Byte is
    /// 5 here, while 5 is OleDbType.Double.
    /// </summary>
    enum Core_DBValueID: int
    {
        Empty = 0,
        
        SByte = 0x0001,
        Int16 = 0x0002,
        Int32 = 0x0003,
        Int64 = 0x0004,

        Byte = 0x0005,
        UInt16 = 0x0006,
        UInt32 = 0x0007,
        UInt64 = 0x0008,

        Single = 0x0009,
        Double = 0x000A,
        Decimal = 0x000B,

        UIntPtr = 0x000D,

        Object = 0x000E,

        Boolean = 0x000F,

        IUnknown = 0x0010, // IUnknown native type
        IDispatch = 0x0011, // IDispatch native type

        Guid = 0x0012,        // System.Guid
        Char = 0x0013,        // System.Char

        DBDATE = 0x0014,
        DBTIME = 0x0015,
        DBTIME2 = 0x0016,
        DBTIMESTAMP = 0x0017,
        DBTIMESTAMPOFFSET = 0x0018,

        String = 0x0019,      // C# string
        Bytes = 0x001A,       // C# byte array

        DateTime = 0x001B,    // System.DateTime
        TimeSpan = 0x001C,    // System.TimeSpan
        DateTimeOffset = 0x001D, // System.DateTimeOffset

        DataReader = 0x001E,  // object.

        /// <summary>
        /// ARRAY and Array share one value, so either name works in a mask test such as (id &amp;
        /// Core_DBValueID.ARRAY) != 0; because two names sit on one value, Enum.ToString may return
        /// either.
        /// </summary>
        ARRAY     = 0x2000, // flag
        Array     = 0x2000, // alias.

        /// <summary>
        /// Example: Array_Int32 is 0x2000 | 0x0003 = 0x2003, and id &amp; ~ARRAY recovers Int32.
        /// Empty, UIntPtr, Bytes, DateTime, TimeSpan, DateTimeOffset and DataReader have no array
        /// member, and ARRAY itself equals ARRAY | Empty.
        /// </summary>
        Array_SByte = (ARRAY | SByte), // A 1-D array of System.SByte.

        Array_Int16 = (ARRAY | Int16), // A 1-D array of System.Int16.
        Array_Int32 = (ARRAY | Int32), // A 1-D array of System.Int32.
        Array_Int64 = (ARRAY | Int64), // A 1-D array of System.Int64.

        Array_Byte   = (ARRAY | Byte),   // A 1-D array of System.Byte.
        Array_UInt16 = (ARRAY | UInt16), // A 1-D array of System.UInt16.
        Array_UInt32 = (ARRAY | UInt32), // A 1-D array of System.UInt32.
        Array_UInt64 = (ARRAY | UInt64), // A 1-D array of System.UInt64.

        Array_Single = (ARRAY | Single), // A 1-D array of System.Single.
        Array_Double = (ARRAY | Double), // A 1-D array of System.Double.
        Array_Decimal = (ARRAY | Decimal), // A 1-D array of System.Decimal.

        Array_Object = (ARRAY | Object), // A 1-D array of System.Object.

        Array_Boolean = (ARRAY | Boolean), // A 1-D array of System.Boolean.

        /// <summary>
        /// These two equal 0x2010 and 0x2011, the same numbers as OleDbType.Array_TinyInt and
        /// Array_UnsignedTinyInt, so values from the two enums cannot be cast into each other.
        /// </summary>
        Array_IUnknown = (ARRAY | IUnknown), // A 1-D array of native type IUnknown.
        Array_IDispatch = (ARRAY | IDispatch), // A 1-D array of native type IDispatch.

        Array_Guid = (ARRAY | Guid), // A 1-D array of System.Guid.

        Array_Char = (ARRAY | Char), // A 1-D array of System.Char.

        Array_DBDATE = (ARRAY | DBDATE),
        Array_DBTIME = (ARRAY | DBTIME),
        Array_DBTIME2 = (ARRAY | DBTIME2),
        Array_DBTIMESTAMP = (ARRAY | DBTIMESTAMP),
        Array_DBTIMESTAMPOFFSET = (ARRAY | DBTIMESTAMPOFFSET),

        Array_String = (ARRAY | String), // A 1-D array of System.String.
    }
}
