/*
 * Declares the oleaut32 calls that allocate, inspect, lock and destroy the data of an existing
 * SAFEARRAY passed as a raw IntPtr. The inspection calls read the dimension count, element size,
 * bounds and element type from the descriptor. SafeArrayAccessData and SafeArrayUnaccessData
 * bracket any direct read or write through the data pointer. The lock they keep must be released
 * before SafeArrayDestroy can succeed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221348(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayAllocData
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221527(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayDestroy
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221157(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayGetElemsize
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221155(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayGetDim
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221150(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayGetLBound
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221026(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayGetUBound
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221482(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayAccessData
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221201(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayUnaccessData
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// Allocates the data block from the element size and bounds already stored in the
        /// descriptor, so those fields must be set first. Call it after SafeArrayAllocDescriptor.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayAllocData(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// Releases each element, then frees the data and the descriptor together. It fails while a
        /// SafeArrayAccessData lock is still held.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayDestroy(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// Returns cbElements straight from the descriptor, with no HResultCode. For a BSTR array
        /// in a 64-bit process this is the pointer size, 8.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern UInt32 SafeArrayGetElemsize(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// Returns the dimension count, with no HResultCode. This count is the highest nDim the
        /// bound queries accept.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern UInt32 SafeArrayGetDim(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// nDim counts from 1, not 0. A value outside 1 to the SafeArrayGetDim result fails with
        /// DISP_E_BADINDEX.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayGetLBound(
                    [In]
                    IntPtr psa,
                    [In]
                    UInt32 nDim,
                    out Int32 plLbound
        );

        /// <summary>
        /// With plLbound 0 and plUbound 4, the dimension holds 4 - 0 + 1 = 5 elements. An empty
        /// dimension reports an upper bound one below its lower bound, such as -1 for a zero-based
        /// array.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayGetUBound(
                    [In]
                    IntPtr psa,
                    [In]
                    UInt32 nDim,
                    out Int32 plUbound
        );

        /// <summary>
        /// Increments the array's lock count and yields a pointer to the first element. Each
        /// success must be matched by exactly one SafeArrayUnaccessData, and ppvData is usable only
        /// between the two calls.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayAccessData(
                    [In]
                    IntPtr psa,
                    out IntPtr ppvData
        );

        /// <summary>
        /// Decrements the lock count taken by SafeArrayAccessData. The data pointer must not be
        /// used after this call.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayUnaccessData(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// Writes the element VARTYPE to pvt, which can be cast to VarTypeCode. The value is read
        /// from the descriptor's feature bits and stored type (see SafeArrayFeatures).
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayGetVartype(
                    [In]
                    IntPtr psa,
                    out UInt16 pvt
        );
    }
}
