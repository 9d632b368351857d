/*
 * Declares the oleaut32 calls that create and tear down a SAFEARRAY. SafeArrayCreate builds the
 * descriptor and the data in one step. SafeArrayAllocDescriptor and its Ex variant allocate only
 * the descriptor, leaving bounds and element size for the caller to fill in before the data is
 * allocated. SafeArrayDestroyData and SafeArrayDestroyDescriptor undo those two stages separately.
 * Every array travels as a raw IntPtr, so the caller owns each result and must pair each creation
 * with the matching destroy call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.com
{
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221482(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayCreate
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221483(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayAllocDescriptor
    //
    // https://msdn.microsoft.com/ru-ru/library/office/ms221484.aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayAllocDescriptorEx
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221527(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayDestroyDescriptor
    //
    // https://msdn.microsoft.com/ru-ru/library/windows/desktop/ms221529(v=vs.85).aspx
    // https://www.pinvoke.net/default.aspx/oleaut32.SafeArrayDestroyData
    [SuppressUnmanagedCodeSecurity]
    public static partial class NativeFunctions
    {
        /// <summary>
        /// vt is a VARTYPE, using the same numbering as VarTypeCode. rgsabound points to cDims
        /// consecutive SAFEARRAYBOUND records, each holding a count and a lower bound. For a 3 by 4
        /// zero-based array, pass the two records {3, 0} and {4, 0}. On failure this call returns
        /// IntPtr.Zero rather than an HResultCode.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern IntPtr SafeArrayCreate(
                    [In]
                    UInt16 vt,
                    [In]
                    UInt32 cDims,
                    [In]
                    IntPtr rgsabound
        );

        /// <summary>
        /// Only the descriptor is allocated. The caller then sets the element size, features and
        /// bounds in the structure and calls SafeArrayAllocData. ppsaOut is valid only on success.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayAllocDescriptor(
                    [In]
                    UInt32 cDims,
                    out IntPtr ppsaOut
        );

        /// <summary>
        /// Works like SafeArrayAllocDescriptor, but vt also sets the element size and the type
        /// feature bits. That leaves only the bounds for the caller to fill in.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayAllocDescriptorEx(
                    [In]
                    UInt16 vt,
                    [In]
                    UInt32 cDims,
                    out IntPtr ppsaOut
        );

        /// <summary>
        /// Frees the descriptor alone. The data must already have been released with
        /// SafeArrayDestroyData, or nothing owns it any more.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayDestroyDescriptor(
                    [In]
                    IntPtr psa
        );

        /// <summary>
        /// Releases the elements and the data block: BSTRs are freed, interfaces released and
        /// variants cleared. The descriptor is kept, so new data can be allocated for it. The call
        /// fails while the array is locked.
        /// </summary>
        [DllImport("oleaut32.dll")]
        public static extern HResultCode SafeArrayDestroyData(
                    [In]
                    IntPtr psa
        );
    }
}
