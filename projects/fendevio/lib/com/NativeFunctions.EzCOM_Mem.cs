/*
 * Declares the ole32 task-memory pair. Blocks from CoTaskMemAlloc, and buffers that COM callees
 * hand to the caller to own, are released with CoTaskMemFree.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms692727(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.CoTaskMemAlloc
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms695251(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.CoTaskMemFree
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// cb is a UIntPtr, so the byte count is pointer-sized. A null IntPtr comes back when
        /// allocation fails, while a request for 0 bytes still returns a valid pointer.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern IntPtr CoTaskMemAlloc(
                    [In]
                    UIntPtr cb
        );

        /// <summary>
        /// Passing IntPtr.Zero is allowed and does nothing. Each allocated block is released here
        /// exactly once.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern void CoTaskMemFree(
                    [In]
                    IntPtr ptr
        );
    }
}
