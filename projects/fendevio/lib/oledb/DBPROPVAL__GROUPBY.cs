/*
 * Lists the GROUP BY support values as Int32 bits from 0x1 to 0x10, followed by aliases under
 * their DBPROPVAL_GB_ names.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_GB_
    public enum DBPROPVAL__GROUPBY : Int32
    {
        /// <summary>
        /// Bit values; a provider reports one of them.
        /// </summary>
        NOT_SUPPORTED = 0x00000001,

        EQUALS_SELECT = 0x00000002,

        CONTAINS_SELECT = 0x00000004,

        NO_RELATION = 0x00000008,

        COLLATE = 0x00000010,
        /// <summary>
        /// Because the aliases repeat values, converting a value back to a name may return either
        /// spelling.
        /// </summary>
        DBPROPVAL_GB_NOT_SUPPORTED = NOT_SUPPORTED, DBPROPVAL_GB_EQUALS_SELECT = EQUALS_SELECT, DBPROPVAL_GB_CONTAINS_SELECT = CONTAINS_SELECT,
        DBPROPVAL_GB_NO_RELATION = NO_RELATION, DBPROPVAL_GB_COLLATE = COLLATE
    }
}
