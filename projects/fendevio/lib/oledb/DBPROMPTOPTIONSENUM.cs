/*
 * Lists the prompt options for a data-link dialog as OR-able bits. NONE is 0, and bit 0x4 has no
 * name.
 */
using System;

namespace fendevio.lib.oledb
{
    [FlagsAttribute]
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms713066(v=vs.85).aspx#_oledb_DBPROMPTOPTIONSENUM
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms720670(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms722734(v=vs.85).aspx
    public enum DBPROMPTOPTIONSENUM : UInt32
    {
        NONE = 0X00000000,
        WIZARDSHEET = 0X00000001,
        PROPERTYSHEET = 0X00000002,
        BROWSEONLY = 0X00000008,
        DISABLE_PROVIDER_SELECTION = 0X00000010,
        /// <summary>
        /// Combined with WIZARDSHEET, this gives 0x01 | 0x20 = 0x21.
        /// </summary>
        DISABLESAVEPASSWORD = 0X00000020
    }
}
