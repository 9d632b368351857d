/*
 * Declares the ole32 CLSIDFromString import. It turns a textual class identifier into a Guid
 * written to the out parameter and reports the outcome as an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms692540(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678521(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.CLSIDFromString
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// lpsz travels as UTF-16 because of CharSet.Unicode. The API accepts a braced GUID string
        /// and also a ProgID, and pclsid is meaningful only when the returned code is a success.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern HResultCode CLSIDFromString(
                    [In]
                    string lpsz,
                    out Guid pclsid
        );
    }
}
