/*
 * Declares the oleaut32 VariantClear import. It releases whatever a native VARIANT holds and
 * reports an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221165(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.VariantClear
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// pVariant points at VARIANT memory. The call frees an owned BSTR, releases interface
        /// pointers or destroys an owned SAFEARRAY, then sets the type to EMPTY, so a second call
        /// on the same variant has nothing left to release.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode VariantClear(
                    [In]
                    IntPtr pVariant
        );
    }
}
