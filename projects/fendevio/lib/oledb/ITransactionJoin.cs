/*
 * Wraps the OLE DB transaction-join COM interface, which joins a transaction given a coordinator
 * object, an isolation level, flags and an options object. FromComponent calls QueryInterface
 * through slot 0 of an existing component for this interface and binds only JoinTransaction, at
 * slot 4. JoinTransaction takes a reference on the wrapper for the length of the native call, runs
 * it inside a constrained finally block between the call context's events, reports success through
 * tr_was_joined and returns the HRESULT.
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
    public sealed class ITransactionJoin : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// Slot 3 follows the three IUnknown methods; JoinTransaction is the next slot, 4, and is
        /// the only one bound.
        /// </summary>
        const uint InterfaceMethodIdx_GetOptionsObject = 3;
        const uint InterfaceMethodIdx_JoinTransaction = 4;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ITransactionJoin__JoinTransaction(
              [In] IntPtr pThis, 
              [MarshalAs(UnmanagedType.IUnknown), In] object punkTransactionCoord, 
              [In] int isoLevel, 
              [In] uint isoFlags,
              [MarshalAs(UnmanagedType.IUnknown), In] object pOtherOptions);

        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out ITransactionJoin ppInterface);
        //
        // Interface methods
        //
        ITransactionJoin__JoinTransaction m_ITransactionJoin__JoinTransaction;
        //
        private ITransactionJoin(){}
        
        public static ITransactionJoin FromComponent(
            t_com_ptr_wrapper Component, 
            out HResultCode outErrorCode)
        {
            // Only the QueryInterface call assigns hr; it is copied unchanged into outErrorCode.
            HResultCode hr = HResultCode.S_OK;

            ITransactionJoin result_Interface = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's raw handle valid while it is queried; mustRelease tells
                    // the finally whether to release.
                    Component.DangerousAddRef(ref mustRelease);

                    t_com_vtbl_binder vtb 
                        = new t_com_vtbl_binder(Component);

                    //
                    // Get helper-class interface
                    //
                    IUnknown__QueryInterface
                        m_LocalOleDbIID__QueryInterface
                        = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                    // The query runs in a constrained finally so it cannot be interrupted between
                    // the native call returning a new pointer and result_Interface receiving it.
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        //  prepare critical code scheme according to preserving standard
                    }
                    finally
                    {
                        /*5 call COM method:
                        HRESULT QueryInterface(
                            [in]  REFIID riid,
                            [out] void **ppvObject);
                        */
                        hr
                            = m_LocalOleDbIID__QueryInterface(
                                Component.DangerousGetHandle(),
                                StdOleDbIID.IID_ITransactionJoin,
                                out result_Interface
                            );
                    }
                }
                finally
                {
                    if (mustRelease)
                    {
                        // The queried interface holds its own reference, so Component is released
                        // right after the query.
                        Component.DangerousRelease();
                    }
                }

                //
                // Get the handle then bind to COM-method(s)
                //
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    // Bound only after a successful query with a valid handle; otherwise the
                    // delegate stays null and JoinTransaction must not be called.
                    t_com_vtbl_binder vtb 
                        = new t_com_vtbl_binder(result_Interface);

                    vtb.BindToMethod<ITransactionJoin__JoinTransaction>(
                        InterfaceMethodIdx_JoinTransaction,
                        out result_Interface.m_ITransactionJoin__JoinTransaction);
                }
            }
            catch
            {
                // Disposes a wrapper that QueryInterface already produced before rethrowing; the
                // null check covers an exception raised before it was assigned.
                if (result_Interface != null)
                    result_Interface.Dispose();

                throw;
            }

            outErrorCode
                = hr;

            return result_Interface;
        }
        //
        //
        //
        public HResultCode JoinTransaction(
              t_com_call_ctx call_ctx
            , object punkTransactionCoord
            , int isoLevel
            , uint isoFlags
            , object pOtherOptions
            , ref bool tr_was_joined
            )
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
                // The reference keeps DangerousGetHandle valid for the native call even if another
                // thread disposes the wrapper.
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
                        // Both object arguments are marshalled as IUnknown pointers, so the
                        // coordinator and options may be any COM-visible object; isoLevel and
                        // isoFlags are passed through unchanged.
                        errCode
                            = m_ITransactionJoin__JoinTransaction(
                                DangerousGetHandle(), 
                                punkTransactionCoord,
                                isoLevel,
                                isoFlags,
                                pOtherOptions);

                        // tr_was_joined is set only once the native call returns, true when
                        // errCode reports success (S_OK gives true) and false otherwise; if the
                        // call throws, the caller's prior value is kept.
                        tr_was_joined
                            = errCode.succeeded()
                            ;
                    }
                    finally
                    {
                        // Runs even if the native call throws, so the context always receives an
                        // after-call event.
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
            m_ITransactionJoin__JoinTransaction = null;

            return base.ReleaseHandle();
        }
    }
}
