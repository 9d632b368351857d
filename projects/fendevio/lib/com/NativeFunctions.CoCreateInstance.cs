/*
 * Declares the ole32 CoCreateInstance import. It creates an object of the class named by rclsid
 * and returns the interface named by riid as a t_com_ptr, reporting the outcome as an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms686615(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.CoCreateInstance
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// MarshalAs LPStruct makes both Guid arguments travel as pointers to GUID, which matches
        /// the by-reference identifiers the API expects. Pass IntPtr.Zero as pUnkOuter when the
        /// object is not aggregated. dwClsContext carries the CLSCTX bits that choose which kinds
        /// of server may be used.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern HResultCode CoCreateInstance(
                    [In,
                     MarshalAs(UnmanagedType.LPStruct)]
                    Guid rclsid,
                    [In]
                    IntPtr pUnkOuter,
                    [In]
                    ClsCtxCode dwClsContext,
                    [In,
                     MarshalAs(UnmanagedType.LPStruct)]
                    Guid riid,
                    out t_com_ptr ptr
        );
    }
}
