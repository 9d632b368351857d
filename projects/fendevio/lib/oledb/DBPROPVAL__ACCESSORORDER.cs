/*
 * Gives the accessor order a provider reports: 0 for SEQUENTIAL, 1 for SEQUENTIALSTORAGEOBJECTS
 * and 2 for RANDOM.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_AO_
    public enum DBPROPVAL__ACCESSORORDER : Int32
    {
        SEQUENTIAL = 0,

        SEQUENTIALSTORAGEOBJECTS = 1,

        RANDOM = 2
    }
}
