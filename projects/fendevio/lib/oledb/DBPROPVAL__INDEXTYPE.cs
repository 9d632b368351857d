/*
 * Lists index types as UInt16 values 1 to 4. 0 has no name, so a zero value matches no member.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_IT_
    public enum DBPROPVAL__INDEXTYPE : UInt16
    {
        BTREE = 1,

        HASH = 2,

        CONTENT = 3,

        OTHER = 4
    }
}
