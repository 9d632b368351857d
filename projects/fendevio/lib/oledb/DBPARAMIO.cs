/*
 * Marks a bound parameter as input, output or both, using OR-able bits; NOTPARAM (0) means
 * neither.
 */
using System;

namespace fendevio.lib.oledb
{
    [FlagsAttribute]
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms722734(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms711043(v=vs.85).aspx#DBPARAMIO
    public enum DBPARAMIO : UInt32
    {
        NOTPARAM = 0x00000000,

        /// <summary>
        /// An input-output parameter sets both bits: INPUT | OUTPUT = 3.
        /// </summary>
        INPUT = 0x00000001,

        OUTPUT = 0x00000002,
        DBPARAMIO_INPUT = INPUT, DBPARAMIO_OUTPUT = OUTPUT
    }
}
