/*
 * Tells who owns a bound memory block: CLIENTOWNED (0, with one alias) or PROVIDEROWNED (1).
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBMEMOWNER
    public enum DBMEMOWNER : UInt32
    {
        CLIENTOWNED,

        PROVIDEROWNED,
        DBMEMOWNER_CLIENTOWNED = CLIENTOWNED
    }
}
