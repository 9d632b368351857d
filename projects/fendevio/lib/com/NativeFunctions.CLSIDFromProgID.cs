/*
 * Declares the ole32 CLSIDFromProgID import. It looks up a ProgID string and returns the matching
 * class identifier through an out Guid, reporting the outcome as an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms692930(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.CLSIDFromProgID
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// CharSet.Unicode sends lpszProgID as a UTF-16 string. Read pclsid only after the returned
        /// code shows success.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern HResultCode CLSIDFromProgID(
                    [In]
                    string lpszProgID,
                    out Guid pclsid
        );
    }
}
