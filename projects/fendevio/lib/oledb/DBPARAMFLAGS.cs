/*
 * Lists the bits that describe an OLE DB command parameter, combined with OR. Each member has an
 * explicit value, so declaration order does not matter. Bits 0x4, 0x8 and 0x20 have no name here.
 */
using System;

namespace fendevio.lib.oledb
{

    /// <summary>
    /// Because of FlagsAttribute, a combined value such as ISINPUT | ISOUTPUT | ISNULLABLE (0x43)
    /// formats as a list of member names instead of a bare number.
    /// </summary>
    [FlagsAttribute]
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms722734(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712582(v=vs.85).aspx
    // oledb.h[DBPARAMFLAGS_ISINPUT]
    // oledb.h[DBPARAMFLAGS_ISOUTPUT]
    // oledb.h[DBPARAMFLAGS_ISSIGNED]
    // oledb.h[DBPARAMFLAGS_ISNULLABLE]
    // oledb.h[DBPARAMFLAGS_ISLONG]
    // oledb.h[DBPARAMFLAGS_SCALEISNEGATIVE]
    // oledb.h[DBPARAMFLAGS_SS_ISVARIABLESCALE]
    public enum DBPARAMFLAGS : UInt32
    {
        // oledb.h[DBPARAMFLAGS_ISINPUT]
        ISINPUT = 0x00000001,

        // oledb.h[DBPARAMFLAGS_ISOUTPUT]
        ISOUTPUT = 0x00000002,

        // oledb.h[DBPARAMFLAGS_ISSIGNED]
        ISSIGNED = 0x00000010,

        // oledb.h[DBPARAMFLAGS_ISNULLABLE]
        ISNULLABLE = 0x00000040,

        // oledb.h[DBPARAMFLAGS_ISLONG]
        ISLONG = 0x00000080,

        // oledb.h[DBPARAMFLAGS_SCALEISNEGATIVE]
        SCALEISNEGATIVE = 0x00000100,

        // oledb.h[DBPARAMFLAGS_SS_ISVARIABLESCALE]
        SS_ISVARIABLESCALE = 0x40000000,
        /// <summary>
        /// The DBPARAMFLAGS_ names and the spelled-out names on the next line alias ISINPUT (1),
        /// ISOUTPUT (2) and ISNULLABLE (0x40). An input-output nullable parameter is 0x43 whichever
        /// names build it.
        /// </summary>
        DBPARAMFLAGS_ISINPUT = ISINPUT, DBPARAMFLAGS_ISOUTPUT = ISOUTPUT, DBPARAMFLAGS_ISNULLABLE = ISNULLABLE,
        InputParameter = ISINPUT, OutputParameter = ISOUTPUT, IsNullable = ISNULLABLE
    }
}
