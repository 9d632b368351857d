/*
 * Gives the connection state of a data source as 0, 1 or 2.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_CS_
    public enum DBPROPVAL__CONNECTIONSTATUS : Int32
    {
        UNINITIALIZED = 0,

        INITIALIZED = 1,

        COMMUNICATIONFAILURE = 2,
        /// <summary>
        /// The DBPROPVAL_CS_ names alias these values; DBPROPVAL_CS_FAILED equals
        /// COMMUNICATIONFAILURE, 2.
        /// </summary>
        DBPROPVAL_CS_UNINITIALIZED = UNINITIALIZED, DBPROPVAL_CS_INITIALIZED = INITIALIZED, DBPROPVAL_CS_FAILED = COMMUNICATIONFAILURE
    }
}
