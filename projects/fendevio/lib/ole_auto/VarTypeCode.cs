/*
 * Maps VARTYPE codes to names as a ushort enum. The low 12 bits hold a base type, and the VECTOR,
 * ARRAY and BYREF bits above them mark modifiers. Each BYREF_, ARRAY_ and BYREF_ARRAY_ member is
 * built by ORing those bits onto a base member. Several members share a value, so turning a value
 * back into a name may give any one of its aliases.
 */
namespace fendevio.lib.ole_auto
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221627(v=vs.85).aspx
    public enum VarTypeCode : ushort
    {
        /// <summary>
        /// A member without an explicit value takes the previous value plus 1. That gives EMPTY 0,
        /// NULL 1, I2 2, I4 3, R4 4, R8 5, CY 6, DATE 7, BSTR 8, DISPATCH 9, ERROR 10, BOOL 11,
        /// VARIANT 12, UNKNOWN 13 and DECIMAL 14. Inserting a member here would shift every later
        /// implicit value away from the VARTYPE numbers.
        /// </summary>
        EMPTY = 0,
        NULL,
        I2,                // 16 bit signed int
        I4,                // 32 bit signed int
        R4,                // 32-bit float
        R8,                // 64-bit float
        CY,                // Currency
        DATE,              // Date
        BSTR,              // Binary string (BSTR)
        DISPATCH,          // COM object pointer
        ERROR,             // HRESULT
        BOOL,              // VARIANT_BOOL
        VARIANT,
        UNKNOWN,	       // COM object pointer
        DECIMAL,           // 12 byte fixed point

        /// <summary>
        /// 15 has no name. I1 restarts at 16 and the run continues UI1 17, UI2 18, UI4 19, I8 20,
        /// UI8 21, INT 22 and UINT 23.
        /// </summary>
        I1 = 16,           // 8 bit signed int
        UI1,               // 8 bit unsigned int
        UI2,               // 16 bit unsigned int
        UI4,               // 32 bit unsigned int
        I8,                // 64 bit signed int
        UI8,               // 64 bit unsigned int
        INT,               // signed, depends on CPU arch
        UINT,              // unsigned, depends on CPU arch

        /// <summary>
        /// VOID follows as 24, then HRESULT 25, PTR 26, SAFEARRAY 27, CARRAY 28, USERDEFINED 29,
        /// LPSTR 30 and LPWSTR 31.
        /// </summary>
        VOID,
        HRESULT,
        PTR,
        SAFEARRAY,
        CARRAY,
        USERDEFINED,
        LPSTR,
        LPWSTR,

        /// <summary>
        /// 32 to 35 have no member. RECORD is fixed at 36, so INT_PTR becomes 37 and UINT_PTR 38.
        /// </summary>
        RECORD = 36,       // uses pvRecord in VARIANT
        INT_PTR,
        UINT_PTR,

        /// <summary>
        /// FILETIME is fixed at 64, and the run continues BLOB 65, STREAM 66, STORAGE 67,
        /// STREAMED_OBJECT 68, STORED_OBJECT 69, BLOB_OBJECT 70, CF 71, CLSID 72 and
        /// VERSIONED_STREAM 73.
        /// </summary>
        FILETIME = 64,
        BLOB,
        STREAM,            // COM IStream object pointer
        STORAGE,           // COM IStorage object pointer
        STREAMED_OBJECT,   // COM IPersistStream object pointer
        STORED_OBJECT,     // COM IPersistStorage object pointer
        BLOB_OBJECT,
        CF,
        CLSID,
        VERSIONED_STREAM,

        /// <summary>
        /// BSTR_BLOB, ILLEGALMASKED and TYPEMASK all equal 0xfff, so no value can tell them apart.
        /// </summary>
        BSTR_BLOB = 0xfff,

        /// <summary>
        /// These modifier bits sit above TYPEMASK and are ORed onto a base code. VECTOR and ARRAY
        /// mark containers of the base type, and BYREF marks a pointer to the value.
        /// </summary>
        VECTOR = 0x1000,
        ARRAY = 0x2000,
        BYREF = 0x4000,

        /// <summary>
        /// RESERVED is the top bit, 0x8000, outside TYPEMASK and the three modifiers.
        /// </summary>
        RESERVED = 0x8000,

        /// <summary>
        /// ILLEGAL sets all 16 bits (0xffff). Masking it with TYPEMASK gives 0xfff, the value named
        /// ILLEGALMASKED.
        /// </summary>
        ILLEGAL = 0xffff,
        ILLEGALMASKED = 0xfff,
        /// <summary>
        /// AND a code with TYPEMASK to drop the modifiers and get the base type. For example,
        /// BYREF_ARRAY_I4 is 0x4000 | 0x2000 | 3 = 0x6003, and 0x6003 &amp; 0xfff = 3, which is I4.
        /// </summary>
        TYPEMASK = 0xfff,

        /// <summary>
        /// Each BYREF_ member is 0x4000 ORed onto its base. For example, BYREF_BSTR = 0x4000 | 8 =
        /// 0x4008 and BYREF_VARIANT = 0x4000 | 12 = 0x400C.
        /// </summary>
        BYREF_I2 = ( BYREF | I2 ),
        BYREF_I4 = ( BYREF | I4 ),
        BYREF_R4 = ( BYREF | R4 ),
        BYREF_R8 = ( BYREF | R8 ),
        BYREF_CY = ( BYREF | CY ),
        BYREF_DATE = ( BYREF | DATE ),
        BYREF_BSTR = ( BYREF | BSTR ),
        BYREF_DISPATCH = ( BYREF | DISPATCH ),
        BYREF_ERROR = ( BYREF | ERROR ),
        BYREF_BOOL = ( BYREF | BOOL ),
        BYREF_VARIANT = ( BYREF | VARIANT ),
        BYREF_UNKNOWN = ( BYREF | UNKNOWN ),
        BYREF_DECIMAL = ( BYREF | DECIMAL ),
        BYREF_I1 = ( BYREF | I1 ),
        BYREF_UI1 = ( BYREF | UI1 ),
        BYREF_UI2 = ( BYREF | UI2 ),
        BYREF_UI4 = ( BYREF | UI4 ),
        BYREF_I8 = ( BYREF | I8 ),
        BYREF_UI8 = ( BYREF | UI8 ),
        BYREF_INT = ( BYREF | INT ),
        BYREF_UINT = ( BYREF | UINT ),

        BYREF_VOID = ( BYREF | VOID ),
        BYREF_HRESULT = ( BYREF | HRESULT ),
        BYREF_PTR = ( BYREF | PTR ),
        BYREF_SAFEARRAY = ( BYREF | SAFEARRAY ),
        BYREF_CARRAY = ( BYREF | CARRAY ),
        BYREF_USERDEFINED = ( BYREF | USERDEFINED ),
        BYREF_LPSTR = ( BYREF | LPSTR ),
        BYREF_LPWSTR = ( BYREF | LPWSTR ),

        BYREF_RECORD = ( BYREF | RECORD ),
        BYREF_INT_PTR = ( BYREF | INT_PTR ),
        BYREF_UINT_PTR = ( BYREF | UINT_PTR ),

        BYREF_FILETIME = ( BYREF | FILETIME ),
        BYREF_BLOB = ( BYREF | BLOB ),
        BYREF_STREAM = ( BYREF | STREAM ),
        BYREF_STORAGE = ( BYREF | STORAGE ),
        BYREF_STREAMED_OBJECT = ( BYREF | STREAMED_OBJECT ),
        BYREF_STORED_OBJECT = ( BYREF | STORED_OBJECT ),
        BYREF_BLOB_OBJECT = ( BYREF | BLOB_OBJECT ),
        BYREF_CF = ( BYREF | CF ),
        BYREF_CLSID = ( BYREF | CLSID ),
        BYREF_VERSIONED_STREAM = ( BYREF | VERSIONED_STREAM ),

        /// <summary>
        /// BYREF_BSTR_BLOB is 0x4fff, the same bits as BYREF | TYPEMASK.
        /// </summary>
        BYREF_BSTR_BLOB = ( BYREF | BSTR_BLOB ),

        /// <summary>
        /// Each ARRAY_ member is 0x2000 ORed onto its base, so ARRAY_BSTR is 0x2008 and
        /// ARRAY_VARIANT is 0x200C. ARRAY_RECORD is 0x2000 | 36 = 0x2024.
        /// </summary>
        ARRAY_I2 = ( ARRAY | I2 ),
        ARRAY_I4 = ( ARRAY | I4 ),
        ARRAY_R4 = ( ARRAY | R4 ),
        ARRAY_R8 = ( ARRAY | R8 ),
        ARRAY_CY = ( ARRAY | CY ),
        ARRAY_DATE = ( ARRAY | DATE ),
        ARRAY_BSTR = ( ARRAY | BSTR ),
        ARRAY_DISPATCH = ( ARRAY | DISPATCH ),
        ARRAY_ERROR = ( ARRAY | ERROR ),
        ARRAY_BOOL = ( ARRAY | BOOL ),
        ARRAY_VARIANT = ( ARRAY | VARIANT ),
        ARRAY_UNKNOWN = ( ARRAY | UNKNOWN ),
        ARRAY_DECIMAL = ( ARRAY | DECIMAL ),
        ARRAY_I1 = ( ARRAY | I1 ),
        ARRAY_UI1 = ( ARRAY | UI1 ),
        ARRAY_UI2 = ( ARRAY | UI2 ),
        ARRAY_UI4 = ( ARRAY | UI4 ),
        ARRAY_I8 = ( ARRAY | I8 ),
        ARRAY_UI8 = ( ARRAY | UI8 ),
        ARRAY_INT = ( ARRAY | INT ),
        ARRAY_UINT = ( ARRAY | UINT ),

        ARRAY_VOID = ( ARRAY | VOID ),
        ARRAY_HRESULT = ( ARRAY | HRESULT ),
        ARRAY_PTR = ( ARRAY | PTR ),
        ARRAY_SAFEARRAY = ( ARRAY | SAFEARRAY ),
        ARRAY_CARRAY = ( ARRAY | CARRAY ),
        ARRAY_USERDEFINED = ( ARRAY | USERDEFINED ),
        ARRAY_LPSTR = ( ARRAY | LPSTR ),
        ARRAY_LPWSTR = ( ARRAY | LPWSTR ),

        ARRAY_RECORD = ( ARRAY | RECORD ),
        ARRAY_INT_PTR = ( ARRAY | INT_PTR ),
        ARRAY_UINT_PTR = ( ARRAY | UINT_PTR ),

        ARRAY_FILETIME = ( ARRAY | FILETIME ),
        ARRAY_BLOB = ( ARRAY | BLOB ),
        ARRAY_STREAM = ( ARRAY | STREAM ),
        ARRAY_STORAGE = ( ARRAY | STORAGE ),
        ARRAY_STREAMED_OBJECT = ( ARRAY | STREAMED_OBJECT ),
        ARRAY_STORED_OBJECT = ( ARRAY | STORED_OBJECT ),
        ARRAY_BLOB_OBJECT = ( ARRAY | BLOB_OBJECT ),
        ARRAY_CF = ( ARRAY | CF ),
        ARRAY_CLSID = ( ARRAY | CLSID ),
        ARRAY_VERSIONED_STREAM = ( ARRAY | VERSIONED_STREAM ),

        ARRAY_BSTR_BLOB = ( ARRAY | BSTR_BLOB ),

        /// <summary>
        /// BYREF_ARRAY_ members set both modifier bits. For example, BYREF_ARRAY_UI1 = 0x4000 |
        /// 0x2000 | 17 = 0x6011.
        /// </summary>
        BYREF_ARRAY_I2 = ( BYREF | ARRAY_I2 ),
        BYREF_ARRAY_I4 = ( BYREF | ARRAY_I4 ),
        BYREF_ARRAY_R4 = ( BYREF | ARRAY_R4 ),
        BYREF_ARRAY_R8 = ( BYREF | ARRAY_R8 ),
        BYREF_ARRAY_CY = ( BYREF | ARRAY_CY ),
        BYREF_ARRAY_DATE = ( BYREF | ARRAY_DATE ),
        BYREF_ARRAY_BSTR = ( BYREF | ARRAY_BSTR ),
        BYREF_ARRAY_DISPATCH = ( BYREF | ARRAY_DISPATCH ),
        BYREF_ARRAY_ERROR = ( BYREF | ARRAY_ERROR ),
        BYREF_ARRAY_BOOL = ( BYREF | ARRAY_BOOL ),
        BYREF_ARRAY_VARIANT = ( BYREF | ARRAY_VARIANT ),
        BYREF_ARRAY_UNKNOWN = ( BYREF | ARRAY_UNKNOWN ),
        BYREF_ARRAY_DECIMAL = ( BYREF | ARRAY_DECIMAL ),
        BYREF_ARRAY_I1 = ( BYREF | ARRAY_I1 ),
        BYREF_ARRAY_UI1 = ( BYREF | ARRAY_UI1 ),
        BYREF_ARRAY_UI2 = ( BYREF | ARRAY_UI2 ),
        BYREF_ARRAY_UI4 = ( BYREF | ARRAY_UI4 ),
        BYREF_ARRAY_I8 = ( BYREF | ARRAY_I8 ),
        BYREF_ARRAY_UI8 = ( BYREF | ARRAY_UI8 ),
        BYREF_ARRAY_INT = ( BYREF | ARRAY_INT ),
        BYREF_ARRAY_UINT = ( BYREF | ARRAY_UINT ),

        BYREF_ARRAY_VOID = ( BYREF | ARRAY_VOID ),
        BYREF_ARRAY_HRESULT = ( BYREF | ARRAY_HRESULT ),
        BYREF_ARRAY_PTR = ( BYREF | ARRAY_PTR ),
        BYREF_ARRAY_SAFEARRAY = ( BYREF | ARRAY_SAFEARRAY ),
        BYREF_ARRAY_CARRAY = ( BYREF | ARRAY_CARRAY ),
        BYREF_ARRAY_USERDEFINED = ( BYREF | ARRAY_USERDEFINED ),
        BYREF_ARRAY_LPSTR = ( BYREF | ARRAY_LPSTR ),
        BYREF_ARRAY_LPWSTR = ( BYREF | ARRAY_LPWSTR ),

        BYREF_ARRAY_RECORD = ( BYREF | ARRAY_RECORD ),
        BYREF_ARRAY_INT_PTR = ( BYREF | ARRAY_INT_PTR ),
        BYREF_ARRAY_UINT_PTR = ( BYREF | ARRAY_UINT_PTR ),

        BYREF_ARRAY_FILETIME = ( BYREF | ARRAY_FILETIME ),
        BYREF_ARRAY_BLOB = ( BYREF | ARRAY_BLOB ),
        BYREF_ARRAY_STREAM = ( BYREF | ARRAY_STREAM ),
        BYREF_ARRAY_STORAGE = ( BYREF | ARRAY_STORAGE ),
        BYREF_ARRAY_STREAMED_OBJECT = ( BYREF | ARRAY_STREAMED_OBJECT ),
        BYREF_ARRAY_STORED_OBJECT = ( BYREF | ARRAY_STORED_OBJECT ),
        BYREF_ARRAY_BLOB_OBJECT = ( BYREF | ARRAY_BLOB_OBJECT ),
        BYREF_ARRAY_CF = ( BYREF | ARRAY_CF ),
        BYREF_ARRAY_CLSID = ( BYREF | ARRAY_CLSID ),
        BYREF_ARRAY_VERSIONED_STREAM = ( BYREF | ARRAY_VERSIONED_STREAM ),

        BYREF_ARRAY_BSTR_BLOB = ( BYREF | ARRAY_BSTR_BLOB ),
        /// <summary>
        /// The same codes under their VARENUM names (VT_*) and the DBTYPE-style interface names.
        /// </summary>
        VT_I1 = I1, VT_I2 = I2, VT_I4 = I4, VT_I8 = I8, VT_UI1 = UI1, VT_UI2 = UI2, VT_R4 = R4, VT_R8 = R8, VT_BOOL = BOOL, VT_BSTR = BSTR,
        /// <summary>
        /// IDISPATCH equals DISPATCH (9) and IUNKNOWN equals UNKNOWN (13), so the VT_ and
        /// I-prefixed names compare equal to their base members. A switch cannot list an alias and
        /// its base member as separate cases.
        /// </summary>
        VT_DECIMAL = DECIMAL, VT_VARIANT = VARIANT, VT_DISPATCH = DISPATCH, VT_UNKNOWN = UNKNOWN, IDISPATCH = DISPATCH, IUNKNOWN = UNKNOWN
    }
}
