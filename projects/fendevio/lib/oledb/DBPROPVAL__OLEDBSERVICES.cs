using System;

namespace fendevio.lib.oledb
{
    // oledb.h^DBPROPVAL_OS_
    [FlagsAttribute]
    public enum DBPROPVAL__OLEDBSERVICES : Int32
    {
        /// <summary>
        /// DISABLEALL is zero and ENABLEALL is -1, which sets all bits. Clearing one bit from
        /// ENABLEALL turns off just that service.
        /// </summary>
        DISABLEALL = 0x00000000,

        RESOURCEPOOLING = 0x00000001,

        TXNENLISTMENT = 0x00000002,

        CLIENTCURSOR = 0x00000004,

        AGR_AFTERSESSION = 0x00000008,

        /// <summary>
        /// Requires the signed base type.
        /// </summary>
        ENABLEALL = -1,
        /// <summary>
        /// No services; the default of DBPROP_INIT_OLEDBSERVICES is all services.
        /// </summary>
        NONE = DISABLEALL, _DEFAULT = ENABLEALL
    }
}
