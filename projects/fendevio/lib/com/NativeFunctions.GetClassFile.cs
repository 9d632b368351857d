/*
 * Declares the ole32 GetClassFile import. It derives the class identifier associated with a file
 * name and returns it through an out Guid with an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678553(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/ole32.GetClassFile
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// szFileName goes out as UTF-16 because of CharSet.Unicode. pclsid is meaningful only when
        /// the returned code is a success.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern HResultCode GetClassFile(
                    [In]
                    string szFileName,
                    out Guid pclsid
        );
    }
}
