/*
 * Declares the oleaut32 BSTR calls. The two SysAllocStringLen overloads copy characters from a
 * managed string or from a raw char buffer into a new BSTR, and SysFreeString releases it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221482(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SysAllocStringLen
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221069(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SysFreeString
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// len counts UTF-16 characters, not bytes, and the result holds exactly len characters
        /// plus a terminator. For example, src "abc" with len 2 gives the BSTR "ab". IntPtr.Zero
        /// signals that allocation failed.
        /// </summary>
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SysAllocStringLen(
                    string src,
                    UInt32 len
        );

        /// <summary>
        /// This overload copies from memory the caller has pinned or allocated. A null src with a
        /// nonzero len gives a BSTR of len characters that are left uninitialized.
        /// </summary>
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        public unsafe static extern IntPtr SysAllocStringLen(
                    char* src,
                    UInt32 len
        );

        /// <summary>
        /// Passing IntPtr.Zero does nothing. Each BSTR obtained from SysAllocStringLen needs
        /// exactly one release here.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern void SysFreeString(
                    IntPtr ptr
        );
    }
}
