/*
 * Wraps the COM sequential-stream interface so managed code can read bytes from a provider's
 * stream into unmanaged memory. FromComponent keeps the source component referenced while From,
 * which works on a raw pointer, calls QueryInterface for the interface and binds Read at slot 3.
 * Read takes a reference on the wrapper for the length of the native call, brackets it with the
 * call context's events inside a constrained finally block, and returns the HRESULT. ReleaseHandle
 * drops the bound delegate before the base class releases the pointer.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.oledb
{
    // ---------------------------------------------------------------------------------------------
    // -----
    // -----	ISequentialStream
    // -----
    // ---------------------------------------------------------------------------------------------

    public sealed class ISequentialStream : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// Read is the first method after the three IUnknown slots.
        /// </summary>
        const uint InterfaceMethodIdx_Read = 3;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ISequentialStream__Read(
              [In] IntPtr pThis, 
              [In] IntPtr pv, 
              [In] uint cb, 
              out uint pcbRead);

        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out ISequentialStream ppInterface);
        //
        // Interface methods
        //
        ISequentialStream__Read m_ISequentialStream__Read;
        //
        // ctor-dtor
        //
        private ISequentialStream() {}
        //
        //
        //
        public static ISequentialStream FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            HResultCode hr
                = HResultCode.S_OK;

            ISequentialStream result_Interface
                = null;

            //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
            bool mustRelease = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Component stays referenced for the whole From call, since From only sees a raw
                // IntPtr and cannot keep the component alive itself. There is no catch here: From
                // disposes its own partial result, and the exception propagates after this finally
                // releases Component.
                Component.DangerousAddRef(ref mustRelease);

                From(
                    Component.DangerousGetHandle(),
                    /*result*/out hr, 
                    /*result*/out result_Interface);
            }
            finally
            {
                if (mustRelease)
                {
                    Component.DangerousRelease();
                }
            }

            outErrorCode
                = hr;

            return result_Interface
                ;
        }
        //
        //
        //
        public static void From(
            IntPtr pComPtr, 
            out HResultCode outErrorCode, out ISequentialStream result_Interface)
        {
            // From relies on pComPtr staying alive for the call; a caller passing a raw pointer
            // directly must hold its own reference meanwhile.
            HResultCode hr
                = HResultCode.S_OK;

            result_Interface
                = null;

            // The try exists for its catch, which disposes a partly built wrapper and rethrows.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                t_com_vtbl_binder vtb 
                    = new t_com_vtbl_binder(pComPtr);

                //
                // Get helper-class interface
                //
                IUnknown__QueryInterface
                      m_LocalOleDbIID__QueryInterface
                     = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                // The constrained finally keeps the QueryInterface call from being interrupted
                // between the new pointer being returned and result_Interface receiving it.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    //  prepare critical code scheme according to preserving standard
                }
                finally
                {
                    hr 
                        = m_LocalOleDbIID__QueryInterface(
                            pComPtr
                          , StdOleDbIID.IID_ISequentialStream
                          , out result_Interface
                         );
                }

                //
                // Get the handle then bind to COM-method(s)
                //
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    // Read is bound only on a successful query with a valid handle; otherwise the
                    // delegate field stays null.
                    t_com_vtbl_binder vtb2 = new t_com_vtbl_binder(result_Interface);

                    vtb2.BindToMethod<ISequentialStream__Read>(
                        InterfaceMethodIdx_Read,
                        out result_Interface.m_ISequentialStream__Read);
                }
            }
            catch
            {
                // Interlocked.Exchange nulls result_Interface before disposing it; because it is
                // an out parameter, this keeps the caller's variable from still holding the
                // disposed wrapper after the rethrow.
                fendevio.lib.structure.DisposeUtils.Exec(System.Threading.Interlocked.Exchange(ref result_Interface, null));

                throw;
            }

            outErrorCode
                = hr;
        }
        //
        //
        //
        public HResultCode Read(t_com_call_ctx call_ctx, IntPtr pv, uint cb, out uint pcbRead)
        {
            bool mustRelease
                = false;

            // E_UNEXPECTED is what EvAfterCall and the caller see if the native call throws before
            // errCode is set.
            HResultCode errCode 
                = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference keeps DangerousGetHandle valid for the native call even if the
                // wrapper is disposed concurrently.
                DangerousAddRef(ref mustRelease);

                //
                // -------
                // critical section, this thread cannot be suspended with
                // resources acquired but slot for it deallocated
                //
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    //
                }
                finally
                {
                    call_ctx.EvBeforeCall();

                    try
                    {
                        // pv must point to at least cb writable bytes; pcbRead reports how many
                        // bytes were actually stored, which can be fewer than cb, for example 100
                        // when cb is 4096 but only 100 bytes remain.
                        errCode = m_ISequentialStream__Read(
                             DangerousGetHandle(),
                             pv,
                             cb,
                             out pcbRead);
                    }
                    finally
                    {
                        // Runs even if Read throws, so the context sees the final errCode.
                        call_ctx.EvAfterCall(errCode);
                    }
                }
                // end of critical section                
            }
            finally
            {
                if (mustRelease)
                {
                    DangerousRelease();
                }
            }

            return errCode;
        }
        //
        // handle destructor impl
        //
        protected override bool ReleaseHandle()
        {
            // The bound pointer came from this interface's vtable, so it is dropped before the
            // base class releases the interface.
            m_ISequentialStream__Read = null;

            return base.ReleaseHandle();
        }
    }
}
