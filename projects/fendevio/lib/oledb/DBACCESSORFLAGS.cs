/*
 * Declares the accessor flags as a UInt32 flags enum: INVALID is zero and the five flags after it
 * are separate bits, so ROWDATA | PASSBYREF gives 0x3.
 */
using System;

namespace fendevio.lib.oledb
{
    // oledb.h
    [FlagsAttribute]
    public enum DBACCESSORFLAGS : UInt32
    {
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_INVALID
        INVALID = 0x0,
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_PASSBYREF
        PASSBYREF = 0x1,
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_ROWDATA
        ROWDATA = 0x2,
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_PARAMETERDATA
        PARAMETERDATA = 0x4,
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_OPTIMIZED
        OPTIMIZED = 0x8,
        // oledb.h^DBACCESSOR 
        // DBACCESSOR_INHERITED 
        INHERITED = 0x10,
        /// <summary>
        /// The aliases reuse existing values, so they add no new bits.
        /// </summary>
        DBACCESSOR_ROWDATA = ROWDATA, DBACCESSOR_PARAMETERDATA = PARAMETERDATA
    }
}
