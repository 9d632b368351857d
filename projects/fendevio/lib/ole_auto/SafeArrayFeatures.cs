/*
 * Lists the FADF feature bits stored in a SAFEARRAY descriptor, as a ushort Flags enum.
 */
using System;

namespace fendevio.lib.ole_auto
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221270(v=vs.85).aspx
    [Flags]
    public enum SafeArrayFeatures : ushort
    {
        AUTO = 0x0001,
        STATIC = 0x0002,
        EMBEDDED = 0x0004,
        FIXEDSIZE = 0x0010,
        RECORD = 0x0020,
        HAVEIID = 0x0040,
        HAVEVARTYPE = 0x0080,
        BSTR = 0x0100,
        UNKNOWN = 0x0200,
        DISPATCH = 0x0400,
        VARIANT = 0x0800,
        RESERVED = 0xF008,
        /// <summary>
        /// DATATYPE_MASK (0x0f00) covers BSTR, UNKNOWN, DISPATCH and VARIANT; a features value
        /// ANDed with it that equals BSTR (0x0100) marks a BSTR array. RESERVED holds the bits no
        /// other member uses.
        /// </summary>
        DATATYPE_MASK = 0x0f00
    }
}
