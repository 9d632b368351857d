/*
 * Gives the OLE DB code one process-wide table of native structure layouts, so raw memory can be
 * read and written by byte offset instead of through marshalled structs. Each nested class holds
 * the ushort offsets of named fields plus the total SizeOf, and one instance of each is kept in a
 * static readonly field. The static constructor picks a layout provider by pointer size and copies
 * every layout out of it once, on first use of the class. Callers such as
 * tagDBID.ReadFromNativeMemory then add these offsets to a base pointer. Scalar sizes sit beside
 * the layouts as constants, with the pointer-sized ones taken from IntPtr.Size.
 */
using System;

using fendevio.lib.com;

namespace fendevio.lib.oledb
{
////////////////////////////////////////////////////////////////////////////////
/// Layout of the OLE DB structures that are read and written as raw memory: for each structure
/// the offsets of its fields and its size, in bytes. The values come from the provider for the
/// bitness of the process (TDBStructProps_Provider__win64 for 64-bit processes).
public static class DBStructProps
{
    /// <summary>
    /// Each OffsetOf_ field is a byte distance from the start of one entry. SizeOf is the whole
    /// structure including any padding, so entries in a native array sit SizeOf bytes apart, not at
    /// the sum of the field sizes. The ushort type caps every offset and size at 65535.
    /// </summary>
    public sealed class tagDBPROPINFO
    {
        public ushort OffsetOf_pwszDescription;
        public ushort OffsetOf_dwPropertyID;
        public ushort OffsetOf_dwFlags;
        public ushort OffsetOf_vtType;
        public ushort OffsetOf_vValues;
        public ushort SizeOf;
    } // class tagDBPROPINFO

    /// <summary>
    /// A set header that points at an array of entries. rgPropertyInfos is a pointer and
    /// cPropertyInfos its element count, so reading the set means following the pointer and
    /// stepping cPropertyInfos times by DBPROPINFO.SizeOf.
    /// </summary>
    public sealed class tagDBPROPINFOSET
    {
        public ushort OffsetOf_rgPropertyInfos;
        public ushort OffsetOf_cPropertyInfos;
        public ushort OffsetOf_guidPropertySet;
        public ushort SizeOf;
    } // class tagDBPROPINFOSET

    /// <summary>
    /// Same header shape as the info set, but the array holds bare property IDs, each
    /// SizeOf__DBPROPID (4) bytes wide.
    /// </summary>
    public sealed class tagDBPROPIDSET
    {
        public ushort OffsetOf_rgPropertyIDs;
        public ushort OffsetOf_cPropertyIDs;
        public ushort OffsetOf_guidPropertySet;
        public ushort SizeOf;
    } // class tagDBPROPIDSET

    /// <summary>
    /// Header of a set of property values; its array elements are laid out by DBPROP below and
    /// stepped by DBPROP.SizeOf.
    /// </summary>
    public sealed class tagDBPROPSET
    {
        public ushort OffsetOf_rgProperties;
        public ushort OffsetOf_cProperties;
        public ushort OffsetOf_guidPropertySet;
        public ushort SizeOf;
    } // class tagDBPROPSET

    /// <summary>
    /// colid is an embedded DBID, so its own fields are found by adding DBID offsets to
    /// OffsetOf_colid. vValue is an embedded VARIANT of VARIANT.SizeOf bytes.
    /// </summary>
    public sealed class tagDBPROP
    {
        public ushort OffsetOf_dwPropertyID;
        public ushort OffsetOf_dwOptions;
        public ushort OffsetOf_dwStatus;
        public ushort OffsetOf_colid;
        public ushort OffsetOf_vValue;
        public ushort SizeOf;
    } // class tagDBPROP

    public sealed class tagERRORINFO
    {
        public ushort OffsetOf__hrError;
        public ushort OffsetOf__dwMinor;
        public ushort OffsetOf__clsid;
        public ushort OffsetOf__iid;
        public ushort OffsetOf__dispid;
        public ushort SizeOf;
    } // class tagERRORINFO

    public sealed class tagXACTUOW
    {
        public ushort OffsetOf__rgb;
        public ushort SizeOf;
    } // class tagXACTUOW

    /// <summary>
    /// uow is an embedded XACTUOW, so its bytes start at OffsetOf__uow and span XACTUOW.SizeOf.
    /// </summary>
    public sealed class tagXACTTRANSINFO
    {
        public ushort OffsetOf__uow;
        public ushort OffsetOf__isoLevel;
        public ushort OffsetOf__isoFlags;
        public ushort OffsetOf__grfTCSupported;
        public ushort OffsetOf__grfRMSupported;
        public ushort OffsetOf__grfTCSupportedRetaining;
        public ushort OffsetOf__grfRMSupportedRetaining;
        public ushort SizeOf;
    } // class tagXACTTRANSINFO

    public sealed class tagDBPARAMBINDINFO
    {
        public ushort OffsetOf__pwszDataSourceType;
        public ushort OffsetOf__pwszName;
        public ushort OffsetOf__ulParamSize;
        public ushort OffsetOf__dwFlags;
        public ushort OffsetOf__bPrecision;
        public ushort OffsetOf__bScale;
        public ushort SizeOf;
    } // class tagDBPARAMBINDINFO

    public sealed class tagDBPARAMINFO
    {
        public ushort OffsetOf__dwFlags;
        public ushort OffsetOf__iOrdinal;
        public ushort OffsetOf__pwszName;
        public ushort OffsetOf__pTypeInfo;
        public ushort OffsetOf__ulParamSize;
        public ushort OffsetOf__wType;
        public ushort OffsetOf__bPrecision;
        public ushort OffsetOf__bScale;
        public ushort SizeOf;
    } // class tagDBPARAMINFO

    /// <summary>
    /// columnid is an embedded DBID. Passing the entry address plus OffsetOf__columnid to
    /// tagDBID.ReadFromNativeMemory reads it, because that method adds the DBID offsets to whatever
    /// base pointer it is given.
    /// </summary>
    public sealed class tagDBCOLUMNINFO
    {
        public ushort OffsetOf__pwszName;
        public ushort OffsetOf__pTypeInfo;
        public ushort OffsetOf__iOrdinal;
        public ushort OffsetOf__dwFlags;
        public ushort OffsetOf__ulColumnSize;
        public ushort OffsetOf__wType;
        public ushort OffsetOf__bPrecision;
        public ushort OffsetOf__bScale;
        public ushort OffsetOf__columnid;
        public ushort SizeOf;
    } // class tagDBCOLUMNINFO

    /// <summary>
    /// Besides the offset of each union (uGuid, uName), this layout carries the offsets of the
    /// members inside them. tagDBID.ReadFromNativeMemory reads eKind first and then only the
    /// members that kind selects: the inline guid or the guid pointer, then the name pointer or the
    /// number.
    /// </summary>
    public sealed class tagDBID
    {
        public ushort OffsetOf__uGuid;
        public ushort OffsetOf__uGuid_guid;
        public ushort OffsetOf__uGuid_pguid;
        public ushort OffsetOf__eKind;
        public ushort OffsetOf__uName;
        public ushort OffsetOf__uName_pwszName;
        public ushort OffsetOf__uName_ulPropid;
        public ushort SizeOf;
    } // class tagDBID

    /// <summary>
    /// The managed counterpart is TDBBinding. Note that obValue, obLength and obStatus are
    /// themselves offsets into a row buffer, so these fields are offsets of offsets.
    /// </summary>
    public sealed class tagDBBINDING
    {
        public ushort OffsetOf__iOrdinal;
        public ushort OffsetOf__obValue;
        public ushort OffsetOf__obLength;
        public ushort OffsetOf__obStatus;
        public ushort OffsetOf__pTypeInfo;
        public ushort OffsetOf__pObject;
        public ushort OffsetOf__pBindExt;
        public ushort OffsetOf__dwPart;
        public ushort OffsetOf__dwMemOwner;
        public ushort OffsetOf__eParamIO;
        public ushort OffsetOf__cbMaxLen;
        public ushort OffsetOf__dwFlags;
        public ushort OffsetOf__wType;
        public ushort OffsetOf__bPrecision;
        public ushort OffsetOf__bScale;
        public ushort SizeOf;
    } // class tagDBBINDING

    public sealed class tagDBOBJECT
    {
        public ushort OffsetOf__dwFlags;
        public ushort OffsetOf__iid;
        public ushort SizeOf;
    } // class tagDBOBJECT

    /// <summary>
    /// The three slots match the three DBPART bits a TDBBinding can request (value, length,
    /// status). A binding without one of those parts leaves that slot unused.
    /// </summary>
    public sealed class tagDBBINDDATAHEADER
    {
        public ushort OffsetOf__Status;
        public ushort OffsetOf__Length;
        public ushort OffsetOf__Value;
        public ushort SizeOf;
    } // class tagDBBINDDATAHEADER

    public sealed class tagDBPARAMS
    {
        public ushort OffsetOf__pData;
        public ushort OffsetOf__cParamSets;
        public ushort OffsetOf__hAccessor;
        public ushort SizeOf;
    } // class tagDBPARAMS

    /// <summary>
    /// Structures handled only as a whole carry just SizeOf. The same holds for VARIANT,
    /// PROPVARIANT, CY and DBNUMERIC below.
    /// </summary>
    public sealed class tagGUID
    {
        public ushort SizeOf;
    } // class tagGUID

    public sealed class tagVARIANT
    {
        public ushort SizeOf;
    } // class tagVARIANT

    public sealed class tagPROPVARIANT
    {
        public ushort SizeOf;
    } // class tagPROPVARIANT

    public sealed class tagDBTIMESTAMP
    {
        public ushort OffsetOf__year;
        public ushort OffsetOf__month;
        public ushort OffsetOf__day;
        public ushort OffsetOf__hour;
        public ushort OffsetOf__minute;
        public ushort OffsetOf__second;
        public ushort OffsetOf__fraction;
        public ushort SizeOf;
    } // class tagDBTIMESTAMP

    public sealed class tagDBTIME
    {
        public ushort OffsetOf__hour;
        public ushort OffsetOf__minute;
        public ushort OffsetOf__second;
        public ushort SizeOf;
    } // class tagDBTIME

    public sealed class tagDBTIME2
    {
        public ushort OffsetOf__hour;
        public ushort OffsetOf__minute;
        public ushort OffsetOf__second;
        public ushort OffsetOf__fraction;
        public ushort SizeOf;
    } // class tagDBTIME2

    public sealed class tagDBDATE
    {
        public ushort OffsetOf__year;
        public ushort OffsetOf__month;
        public ushort OffsetOf__day;
        public ushort SizeOf;
    } // class tagDBDATE

    public sealed class tagDBTIMESTAMPOFFSET
    {
        public ushort OffsetOf__year;
        public ushort OffsetOf__month;
        public ushort OffsetOf__day;
        public ushort OffsetOf__hour;
        public ushort OffsetOf__minute;
        public ushort OffsetOf__second;
        public ushort OffsetOf__fraction;
        public ushort OffsetOf__timezone_hour;
        public ushort OffsetOf__timezone_minute;
        public ushort SizeOf;
    } // class tagDBTIMESTAMPOFFSET

    public sealed class tagFILETIME
    {
        public ushort OffsetOf__dwLowDateTime;
        public ushort OffsetOf__dwHighDateTime;
        public ushort SizeOf;
    } // class tagFILETIME

    public sealed class tagCY
    {
        public ushort SizeOf;
    } // class tagCY

    /// <summary>
    /// In the native DECIMAL, scale and sign can also be read together as signscale, and Lo32 with
    /// Mid32 as Lo64. Several offsets here can therefore name the same bytes, and a write through
    /// one view changes the other.
    /// </summary>
    public sealed class tagDECIMAL
    {
        public ushort OffsetOf__wReserved;
        public ushort OffsetOf__scale;
        public ushort OffsetOf__sign;
        public ushort OffsetOf__signscale;
        public ushort OffsetOf__Hi32;
        public ushort OffsetOf__Lo32;
        public ushort OffsetOf__Mid32;
        public ushort OffsetOf__Lo64;
        public ushort SizeOf;
    } // class tagDECIMAL

    public sealed class tagDBNUMERIC
    {
        public ushort SizeOf;
    } // class tagDBNUMERIC

    public sealed class tagDBVECTOR
    {
        public ushort OffsetOf__size;
        public ushort OffsetOf__ptr;
        public ushort SizeOf;
    } // class tagDBVECTOR

    public sealed class tagDBLITERALINFO
    {
        public ushort OffsetOf__pwszLiteralValue;
        public ushort OffsetOf__pwszInvalidChars;
        public ushort OffsetOf__pwszInvalidStartingChars;
        public ushort OffsetOf__lt;
        public ushort OffsetOf__fSupported;
        public ushort OffsetOf__cchMaxLen;
        public ushort SizeOf;
    } // class tagDBLITERALINFO

    /// <summary>
    /// Each reference is set once by the static constructor. readonly fixes only the reference; the
    /// offsets inside are plain public fields, so any write to one would change the layout for
    /// every caller in the process.
    /// </summary>
    public static readonly tagDBPROPINFO DBPROPINFO;
    public static readonly tagDBPROPINFOSET DBPROPINFOSET;
    public static readonly tagDBPROPIDSET DBPROPIDSET;
    public static readonly tagDBPROPSET DBPROPSET;
    public static readonly tagDBPROP DBPROP;
    public static readonly tagERRORINFO ERRORINFO;
    public static readonly tagXACTUOW XACTUOW;
    public static readonly tagXACTTRANSINFO XACTTRANSINFO;
    public static readonly tagDBPARAMBINDINFO DBPARAMBINDINFO;
    public static readonly tagDBPARAMINFO DBPARAMINFO;
    public static readonly tagDBCOLUMNINFO DBCOLUMNINFO;
    public static readonly tagDBID DBID;
    public static readonly tagDBBINDING DBBINDING;
    public static readonly tagDBOBJECT DBOBJECT;
    public static readonly tagDBBINDDATAHEADER DBBINDDATAHEADER;
    public static readonly tagDBPARAMS DBPARAMS;
    public static readonly tagGUID GUID;
    public static readonly tagVARIANT VARIANT;
    public static readonly tagPROPVARIANT PROPVARIANT;
    public static readonly tagDBTIMESTAMP DBTIMESTAMP;
    public static readonly tagDBTIME DBTIME;
    public static readonly tagDBTIME2 DBTIME2;
    public static readonly tagDBDATE DBDATE;
    public static readonly tagDBTIMESTAMPOFFSET DBTIMESTAMPOFFSET;
    public static readonly tagFILETIME FILETIME;
    public static readonly tagCY CY;
    public static readonly tagDECIMAL DECIMAL;
    public static readonly tagDBNUMERIC DBNUMERIC;
    public static readonly tagDBVECTOR DBVECTOR;
    public static readonly tagDBLITERALINFO DBLITERALINFO;

    // sizes of the scalar types
    public static readonly ushort SizeOf__Ptr = (ushort)IntPtr.Size;
    /// <summary>
    /// Pointer-sized handles and counts follow the process bitness. They are 8 in a 64-bit process,
    /// the only bitness Helper__CreateProvider accepts.
    /// </summary>
    public static readonly ushort SizeOf__BSTR = (ushort)IntPtr.Size;
    public static readonly ushort SizeOf__HROW = (ushort)IntPtr.Size;
    public static readonly ushort SizeOf__DB_UPARAMS = (ushort)IntPtr.Size;

    /// <summary>
    /// Values of these types carry no data bytes, so they take no space in a buffer.
    /// </summary>
    public const ushort SizeOf__NULL = 0;
    public const ushort SizeOf__EMPTY = 0;
    public const ushort SizeOf__I1 = 1;
    public const ushort SizeOf__UI1 = 1;
    public const ushort SizeOf__I2 = 2;
    public const ushort SizeOf__UI2 = 2;
    public const ushort SizeOf__WCHAR = 2;
    /// <summary>
    /// VARIANT_BOOL is a 16-bit value, not the 4-byte Win32 BOOL, hence 2.
    /// </summary>
    public const ushort SizeOf__BOOL = 2;      // VARIANT_BOOL
    public const ushort SizeOf__I4 = 4;
    public const ushort SizeOf__UI4 = 4;
    public const ushort SizeOf__R4 = 4;
    public const ushort SizeOf__ERROR = 4;     // SCODE
    public const ushort SizeOf__DBPROPID = 4;
    public const ushort SizeOf__DBBINDSTATUS = 4;
    public const ushort SizeOf__DBROWSTATUS = 4;
    public const ushort SizeOf__DBREFCOUNT = 4;
    public const ushort SizeOf__I8 = 8;
    public const ushort SizeOf__UI8 = 8;
    public const ushort SizeOf__R8 = 8;
    public const ushort SizeOf__DATE = 8;
    public const ushort SizeOf__GUID = 16;
    /// <summary>
    /// 19 = 1 precision byte + 1 scale byte + 1 sign byte + 16 value bytes. It is the packed size,
    /// with no padding to a word boundary.
    /// </summary>
    public const ushort SizeOf__NUMERIC = 19;  // DB_NUMERIC: precision, scale, sign, val[16]

    /// <summary>
    /// Alignment of the blocks that follow each other in one native buffer.
    /// </summary>
    public const ushort MemoryAlign = 8;

    /// <summary>
    /// The runtime runs this once, before the first use of any DBStructProps member. All thirty
    /// layout objects come from one provider, so offsets of different structures never mix
    /// bitnesses.
    /// </summary>
    static DBStructProps()
    {
        // If the helper throws, the exception surfaces from type initialisation. The first access
        // to any member of DBStructProps then fails, and later accesses fail as well.
        TDBStructProps_Provider provider = Helper__CreateProvider();

        DBPROPINFO = provider.Get_DBPROPINFO();
        DBPROPINFOSET = provider.Get_DBPROPINFOSET();
        DBPROPIDSET = provider.Get_DBPROPIDSET();
        DBPROPSET = provider.Get_DBPROPSET();
        DBPROP = provider.Get_DBPROP();
        ERRORINFO = provider.Get_ERRORINFO();
        XACTUOW = provider.Get_XACTUOW();
        XACTTRANSINFO = provider.Get_XACTTRANSINFO();
        DBPARAMBINDINFO = provider.Get_DBPARAMBINDINFO();
        DBPARAMINFO = provider.Get_DBPARAMINFO();
        DBCOLUMNINFO = provider.Get_DBCOLUMNINFO();
        DBID = provider.Get_DBID();
        DBBINDING = provider.Get_DBBINDING();
        DBOBJECT = provider.Get_DBOBJECT();
        DBBINDDATAHEADER = provider.Get_DBBINDDATAHEADER();
        DBPARAMS = provider.Get_DBPARAMS();
        GUID = provider.Get_GUID();
        VARIANT = provider.Get_VARIANT();
        PROPVARIANT = provider.Get_PROPVARIANT();
        DBTIMESTAMP = provider.Get_DBTIMESTAMP();
        DBTIME = provider.Get_DBTIME();
        DBTIME2 = provider.Get_DBTIME2();
        DBDATE = provider.Get_DBDATE();
        DBTIMESTAMPOFFSET = provider.Get_DBTIMESTAMPOFFSET();
        FILETIME = provider.Get_FILETIME();
        CY = provider.Get_CY();
        DECIMAL = provider.Get_DECIMAL();
        DBNUMERIC = provider.Get_DBNUMERIC();
        DBVECTOR = provider.Get_DBVECTOR();
        DBLITERALINFO = provider.Get_DBLITERALINFO();
    }

    /// <summary>
    /// Only the 64-bit layout is known; any other pointer size is an error.
    /// </summary>
    private static TDBStructProps_Provider Helper__CreateProvider()
    {
        // IntPtr.Size is 8 only in a 64-bit process. A 32-bit process, with 4, falls through to
        // the error.
        if (IntPtr.Size == 8)
            return new TDBStructProps_Provider__win64();

        // The actual pointer size is pushed as the message argument before raising, for example 4
        // in a 32-bit process.
        t_com_error err = new t_com_error(HResultCode.E_FAIL, com_err_src_id.oledb__TDBStructProps_Data, com_err_msg_id.unsupported_size_of_IntPtr_1);
        err.push(IntPtr.Size).raise();
        return null;
    }
} // class DBStructProps
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.oledb
