using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_CS_
    public enum DBPROPVAL__CONNECTIONSTATUS : Int32
    {
        /// <summary>
        /// Explicit values matching the native codes.
        /// </summary>
        UNINITIALIZED = 0,

        INITIALIZED = 1,

        COMMUNICATIONFAILURE = 2
    }
}
