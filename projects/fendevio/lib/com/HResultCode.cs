namespace fendevio.lib.com
{
    /// <summary>
    /// COM result codes (HRESULT). The enum is int-based, so a failure code is negative and a code
    /// read from native memory or from Exception.HResult casts to it unchanged. Several names can
    /// share one value.
    /// </summary>
    public enum HResultCode : int
    {
        S_OK = 0,
        S_FALSE = 1,

        E_UNEXPECTED = unchecked((int)0x8000FFFF),
        E_NOTIMPL = unchecked((int)0x80004001),
        E_NOINTERFACE = unchecked((int)0x80004002),
        E_POINTER = unchecked((int)0x80004003),
        E_FAIL = unchecked((int)0x80004005),
        E_OUTOFMEMORY = unchecked((int)0x8007000E),
        E_INVALIDARG = unchecked((int)0x80070057),
        /// <summary>
        /// Invalid argument reported by this library's own argument checks.
        /// </summary>
        E__invalid_arg = E_INVALIDARG,

        REGDB_E_CLASSNOTREG = unchecked((int)0x80040154),
        CO_E_CLASSSTRING = unchecked((int)0x800401F3),

        // oledb.h / oledberr.h
        DB_E_CANTCONVERTVALUE = unchecked((int)0x80040E07),
        DB_E_UNSUPPORTEDCONVERSION = unchecked((int)0x80040E1D),
        DB_E_ERRORSOCCURRED = unchecked((int)0x80040E21),
        DB_E_BADRECORDNUM = unchecked((int)0x80040E42),
        DB_E_NOTSUPPORTED = unchecked((int)0x80040E53),
        DB_E_DATAOVERFLOW = unchecked((int)0x80040E57),
        DB_S_ENDOFROWSET = 0x00040EC6,
        DB_S_NORESULT = 0x00040ECD,
        DB_S_ERRORSOCCURRED = 0x00040EDA,

        // transact.h
        XACT_E_CANTRETAIN = unchecked((int)0x8004D001),
        XACT_E_NOTRANSACTION = unchecked((int)0x8004D00E),
        XACT_E_CONNECTION_DOWN = unchecked((int)0x8004D01C),

        // HResult values of the .NET exceptions
        COR_E_ARGUMENT = E_INVALIDARG,
        COR_E_ARGUMENTOUTOFRANGE = unchecked((int)0x80131502),
        COR_E_SERIALIZATION = unchecked((int)0x8013150C),
        COR_E_NOTSUPPORTED = unchecked((int)0x80131515),
        COR_E_OVERFLOW = unchecked((int)0x80131516),
        COR_E_FORMAT = unchecked((int)0x80131537)
    }
}
