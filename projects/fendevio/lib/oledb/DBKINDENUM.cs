/*
 * Lists the kinds of DBID identifier as UInt32 values 0 to 6 in declaration order.
 * DBKIND_GUID_NAME is 0 and DBKIND_GUID is 6, so reordering members changes their values.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBKINDENUM
    public enum DBKINDENUM : UInt32
    {
        DBKIND_GUID_NAME,

        DBKIND_GUID_PROPID,

        DBKIND_NAME,

        DBKIND_PGUID_NAME,

        DBKIND_PGUID_PROPID,

        DBKIND_PROPID,

        DBKIND_GUID
    }
}
