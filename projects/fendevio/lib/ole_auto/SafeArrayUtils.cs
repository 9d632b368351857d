using System;
using System.Runtime.CompilerServices;

using fendevio.lib.com;

namespace fendevio.lib.ole_auto
{
    /// <summary>
    /// SAFEARRAY helpers. The calls go through the COM API provider; the descriptor fields are read
    /// and written directly with the layout of ComStructProps.SAFEARRAY. The __NoThrow methods
    /// return the HRESULT, the __Silent ones ignore it.
    /// </summary>
    public static class SafeArrayUtils
    {
        // descriptor fields ---------------------------------------------------------------

        public static unsafe uint GetDim(IntPtr pSafeArray)
        {
            byte* p = (byte*)pSafeArray.ToPointer();
            return *(ushort*)(p + ComStructProps.SAFEARRAY.OffsetOf__cDims);
        }

        public static unsafe uint GetElementSize(IntPtr pSafeArray)
        {
            byte* p = (byte*)pSafeArray.ToPointer();
            return *(uint*)(p + ComStructProps.SAFEARRAY.OffsetOf__cbElements);
        }

        public static unsafe void SetElementSize(IntPtr pSafeArray, uint elementSize)
        {
            byte* p = (byte*)pSafeArray.ToPointer();
            *(uint*)(p + ComStructProps.SAFEARRAY.OffsetOf__cbElements) = elementSize;
        }

        /// <summary>
        /// Sets the feature bits selected by mask to those of features; the other bits stay.
        /// </summary>
        public static unsafe void SetFeatures(IntPtr pSafeArray, SafeArrayFeatures features, SafeArrayFeatures mask)
        {
            byte* p = (byte*)pSafeArray.ToPointer();
            ushort* pFeatures = (ushort*)(p + ComStructProps.SAFEARRAY.OffsetOf__fFeatures);
            *pFeatures = (ushort)((*pFeatures & ~(ushort)mask) | ((ushort)features & (ushort)mask));
        }

        /// <summary>
        /// The element-kind feature of an array of the type (BSTR, UNKNOWN, DISPATCH or VARIANT),
        /// none for the other types.
        /// </summary>
        public static SafeArrayFeatures GetFeaturesForVarType(VarTypeCode vt)
        {
            switch (vt)
            {
                case VarTypeCode.BSTR:
                    return SafeArrayFeatures.BSTR;
                case VarTypeCode.UNKNOWN:
                    return SafeArrayFeatures.UNKNOWN;
                case VarTypeCode.DISPATCH:
                    return SafeArrayFeatures.DISPATCH;
                case VarTypeCode.VARIANT:
                    return SafeArrayFeatures.VARIANT;
            }
            return 0;
        }

        public static HResultCode GetElementType__NoThrow(IComApiProvider comApiProvider, IntPtr pSafeArray, out VarTypeCode vt)
        {
            ushort x;
            HResultCode hr = comApiProvider.SafeArrayGetVartype(pSafeArray, out x);
            vt = (VarTypeCode)x;
            return hr;
        }

        // allocation -------------------------------------------------------------------------
        // The result pointer and the flag are set together in a constrained region, so the caller
        // always knows what it has to free.

        public static HResultCode AllocDescr__NoThrow(IComApiProvider comApiProvider, uint nDim, ref IntPtr pSafeArray, ref bool descr_was_created)
        {
            HResultCode hr = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                nint p;
                hr = comApiProvider.SafeArrayAllocDescriptor(nDim, out p);
                if (HResultUtils.SUCCEEDED(hr) && p != IntPtr.Zero)
                {
                    pSafeArray = p;
                    descr_was_created = true;
                }
            }
            return hr;
        }

        public static HResultCode AllocDescrEx__NoThrow(IComApiProvider comApiProvider, VarTypeCode vt, uint nDim, ref IntPtr pSafeArray, ref bool descr_was_created)
        {
            HResultCode hr = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                nint p;
                hr = comApiProvider.SafeArrayAllocDescriptorEx((ushort)vt, nDim, out p);
                if (HResultUtils.SUCCEEDED(hr) && p != IntPtr.Zero)
                {
                    pSafeArray = p;
                    descr_was_created = true;
                }
            }
            return hr;
        }

        public static HResultCode AllocData__NoThrow(IComApiProvider comApiProvider, IntPtr pSafeArray, ref bool array_was_created)
        {
            HResultCode hr = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                hr = comApiProvider.SafeArrayAllocData(pSafeArray);
                if (HResultUtils.SUCCEEDED(hr))
                {
                    array_was_created = true;
                }
            }
            return hr;
        }

        /// <summary>
        /// Locks the data; lock_flag tells that UnaccessData must be called.
        /// </summary>
        public static HResultCode AccessData__NoThrow(IComApiProvider comApiProvider, IntPtr pSafeArray, ref IntPtr ppvData, ref bool lock_flag)
        {
            HResultCode hr = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try { }
            finally
            {
                nint p;
                hr = comApiProvider.SafeArrayAccessData(pSafeArray, out p);
                if (HResultUtils.SUCCEEDED(hr))
                {
                    ppvData = p;
                    lock_flag = true;
                }
            }
            return hr;
        }

        // release -----------------------------------------------------------------------------

        public static void UnaccessData__Silent(IComApiProvider comApiProvider, IntPtr pSafeArray)
        {
            comApiProvider.SafeArrayUnaccessData(pSafeArray);
        }

        /// <summary>
        /// Frees the data (releasing BSTR/interface elements) and the descriptor.
        /// </summary>
        public static void Destroy__Silent(IComApiProvider comApiProvider, IntPtr pSafeArray)
        {
            if (pSafeArray != IntPtr.Zero)
                comApiProvider.SafeArrayDestroy(pSafeArray);
        }

        /// <summary>
        /// Frees a descriptor whose data was never allocated.
        /// </summary>
        public static void DestroyDescriptor__Silent(IComApiProvider comApiProvider, IntPtr pSafeArray)
        {
            if (pSafeArray != IntPtr.Zero)
                comApiProvider.SafeArrayDestroyDescriptor(pSafeArray);
        }
    }
}
