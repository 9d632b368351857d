/*
 * Lists the status an OLE DB provider reports for each property, as Int32 codes 0 to 9.
 */
using System;

namespace fendevio.lib.oledb
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms713957(v=vs.85).aspx
    public enum DBPROPSTATUS : Int32
    {
        /// <summary>
        /// OK through CONFLICTING take 0 to 8 from their order, and NOTAVAILABLE is set to 9
        /// explicitly, so the sequence has no gap.
        /// </summary>
        OK,

        NOTSUPPORTED,

        BADVALUE,

        BADOPTION,

        BADCOLUMN,

        NOTALLSETTABLE,

        NOTSETTABLE,

        NOTSET,

        CONFLICTING,
        /// <summary>
        /// The property is not available in the current state (OLE DB 2.5).
        /// </summary>
        NOTAVAILABLE = 9,

        /// <summary>
        /// The DBPROPSTATUS_ names and None only alias the members above, and None equals OK (0).
        /// BADOPTION (3) has no prefixed alias.
        /// </summary>
        DBPROPSTATUS_OK = OK, DBPROPSTATUS_NOTSUPPORTED = NOTSUPPORTED, DBPROPSTATUS_BADVALUE = BADVALUE, DBPROPSTATUS_BADCOLUMN = BADCOLUMN,
        DBPROPSTATUS_NOTALLSETTABLE = NOTALLSETTABLE, DBPROPSTATUS_NOTSETTABLE = NOTSETTABLE, DBPROPSTATUS_NOTSET = NOTSET, DBPROPSTATUS_CONFLICTING = CONFLICTING,
        DBPROPSTATUS_NOTAVAILABLE = NOTAVAILABLE, None = OK
    }
}
