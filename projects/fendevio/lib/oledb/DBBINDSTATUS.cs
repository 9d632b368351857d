/*
 * Lists the status an OLE DB accessor reports for each binding, numbered 0 to 6 in declaration
 * order, with OK as 0.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBBINDSTATUS
    public enum DBBINDSTATUS : UInt32
    {
        OK,

        BADORDINAL,

        UNSUPPORTEDCONVERSION,

        BADBINDINFO,

        BADSTORAGEFLAGS,

        NOINTERFACE,

        MULTIPLESTORAGE,
        /// <summary>
        /// DBBINDSTATUS_OK is an alias of OK and shares its value, 0.
        /// </summary>
        DBBINDSTATUS_OK = OK
    }
}
