using System;

namespace fendevio.lib.oledb
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms713957(v=vs.85).aspx
    public enum DBPROPSTATUS : Int32
    {
        /// <summary>
        /// Numbering starts at 0 and must stay in this order.
        /// </summary>
        OK,

        NOTSUPPORTED,

        BADVALUE,

        BADOPTION,

        BADCOLUMN,

        NOTALLSETTABLE,

        NOTSETTABLE,

        NOTSET,

        CONFLICTING
    }
}
