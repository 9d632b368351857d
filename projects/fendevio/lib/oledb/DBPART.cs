/*
 * Selects which parts of a binding are used (value, length and status) as OR-able bits, with
 * INVALID as 0.
 */
using System;

namespace fendevio.lib.oledb
{
    [FlagsAttribute]
    // https://msdn.microsoft.com/en-us/library/windows/desktop/ms716963(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms712583(v=vs.85).aspx
    public enum DBPART : UInt32
    {
        INVALID = 0x0,
        VALUE = 0x1,
        LENGTH = 0x2,
        STATUS = 0x4,
        /// <summary>
        /// Value_and_Length_and_Status is 1 | 2 | 4 = 7, and the DBPART_ names alias the single
        /// bits.
        /// </summary>
        DBPART_VALUE = VALUE, DBPART_LENGTH = LENGTH, DBPART_STATUS = STATUS, Value_and_Length_and_Status = VALUE | LENGTH | STATUS
    }
}
