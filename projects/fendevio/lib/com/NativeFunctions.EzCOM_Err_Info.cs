/*
 * Declares the oleaut32 pair that reads and replaces the error object COM keeps for each thread.
 * GetErrorInfo hands the current object back as a t_com_ptr, and SetErrorInfo installs a raw
 * pointer; both report an HResultCode.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678516(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms721853(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.GetErrorInfo
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678736(v=vs.85).aspx
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms678521(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SetErrorInfo
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// dwReserved must be 0. Retrieving the error object also clears it from the thread, so a
        /// second call right after returns S_FALSE and no object. Capture it once, right after the
        /// failing call and before other COM calls replace it.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode GetErrorInfo(
                    [In]
                    UInt32 dwReserved,
                    out t_com_ptr ptr
        );

        /// <summary>
        /// dwReserved must be 0. Passing IntPtr.Zero as ptr clears the thread's current error
        /// object instead of installing one.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SetErrorInfo(
                    [In]
                    UInt32 dwReserved,
                    [In]
                    IntPtr ptr
        );
    }
}
