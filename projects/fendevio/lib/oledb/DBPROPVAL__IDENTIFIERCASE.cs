using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_IC_
    public enum DBPROPVAL__IDENTIFIERCASE : Int32
    {
        /// <summary>
        /// Bit values matching the native codes.
        /// </summary>
        UPPER = 0x00000001,

        LOWER = 0x00000002,

        SENSITIVE = 0x00000004,

        MIXED = 0x00000008,
        /// <summary>
        /// MIXED: identifiers are case-insensitive and stored in mixed case.
        /// </summary>
        DBPROPVAL_IC_UPPER = UPPER, DBPROPVAL_IC_LOWER = LOWER, DBPROPVAL_IC_SENSITIVE = SENSITIVE, DBPROPVAL_IC_INSENSITIVE = MIXED
    }
}
