/*
 * Declares the ole32 ProgIDFromCLSID import. It finds the ProgID registered for a class identifier
 * and returns it as a managed string together with an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms688022(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678521(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.ProgIDFromCLSID
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// clsid goes out as a pointer to GUID because of LPStruct. For the out LPWSTR, the interop
        /// marshaler copies the callee's text into a managed string and frees the native buffer
        /// with CoTaskMemFree, so no manual release is needed.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern HResultCode ProgIDFromCLSID(
                    [In,
                     MarshalAs(UnmanagedType.LPStruct)]
                    Guid clsid,
                    [MarshalAs(UnmanagedType.LPWStr)]
                    out string lplpszProgID
        );
    }
}
