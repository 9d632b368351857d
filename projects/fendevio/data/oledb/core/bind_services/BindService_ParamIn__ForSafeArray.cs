/*
 * Holds the shared GetData and ReleaseData for input parameters sent as a SAFEARRAY pointer; each
 * subclass supplies only CreateSafeArray__CER for its element type. GetData writes status, length
 * and pointer into the caller's binding buffer. ReleaseData later reads that pointer back, zeroes
 * it and destroys the array, so it is what frees a SAFEARRAY created by GetData.
 */
using System;
using System.Security;
using fendevio.lib.interop;
using fendevio.lib.oledb;
using fendevio.lib.structure;

namespace fendevio.data.oledb.core.bind_services
{
    //
    // Bind service used for the array to the SafeArray conversion
    //========================================================================
    //
    internal abstract class BindService_ParamIn__ForSafeArray : BindService_ParamIn__ForArrayValue
    {
        /// <summary>
        /// Reported as the length in the OK case, because the value written is the SAFEARRAY
        /// pointer itself.
        /// </summary>
        private static readonly UIntPtr c_SizeOf_SafeArrayPtr = UIntPtrUtils.ToUIntPtr((int)DBStructProps.SizeOf__Ptr);

        protected BindService_ParamIn__ForSafeArray() { }

        [SecuritySafeCritical]
        protected abstract unsafe IntPtr CreateSafeArray__CER(tagGetDataCtx Ctx, Array sourceArray);

        [SecuritySafeCritical]
        public override unsafe void GetData(
             tagGetDataCtx Ctx
            ,Core_ParameterData ParameterData
            ,Core_Binding Binding
            ,IntPtr pData
            ,IntPtr pRefData)
        {
            // A missing value is sent as the provider default, with zero length and a zero
            // pointer.
            if (ParameterData.m_Value == null)
            {
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S__DEFAULT, UIntPtr.Zero, IntPtr.Zero);
            }
            else if (ParameterData.m_Value == DBNull.Value)
            {
                // DBNull is sent as an explicit null. Like the default case, it writes a zero
                // pointer, which ReleaseData treats as nothing to destroy.
                DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S__ISNULL, UIntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // A value that is not an Array throws here, before anything is allocated.
                Array sourceArray = (Array)ParameterData.m_Value;

                
                // Creating the array and storing its pointer share one finally block of an empty
                // try in a constrained region. A thread abort therefore cannot fall between them,
                // and a created SAFEARRAY always ends up in the buffer where ReleaseData looks for
                // it.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    IntPtr lpSafeArray = CreateSafeArray__CER(Ctx, sourceArray);
                    DBBindDataWriter.PTR(pData, Binding.Core__obBase, DBSTATUS.S__OK, c_SizeOf_SafeArrayPtr, lpSafeArray);
                }
            }
        }

        [SecuritySafeCritical]
        public override unsafe void ReleaseData(tagReleaseDataCtx Ctx, Core_Binding Binding, IntPtr pData)
        {
            // The pointer is read back from the value offset of the same buffer that GetData
            // filled.
            IntPtr lpSafeArray_ptr = MarshalHelper.MakePtr(pData, Binding.obValue);
            IntPtr lpSafeArray_var = MarshalHelper.DirectReadIntPtr(lpSafeArray_ptr);
            // A zero pointer means the null or DBNull path ran, or the slot was already released,
            // so nothing is destroyed.
            if (lpSafeArray_var != IntPtr.Zero)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    // The slot is cleared before the destroy, so a second ReleaseData on the same
                    // buffer reads zero and does nothing.
                    MarshalHelper.DirectWriteIntPtr(lpSafeArray_ptr, IntPtr.Zero);
                    Core_SafeArrayUtils.DestroyArray__Silent(Ctx.ComApiProvider, lpSafeArray_var);
                }
            }
        }
    }
}
