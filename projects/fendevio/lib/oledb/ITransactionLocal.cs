/*
 * Wraps the OLE DB local-transaction COM interface so managed code can start and abort a
 * transaction on a provider object. FromComponent calls QueryInterface through slot 0 of an
 * existing component for this interface and binds the Abort and StartTransaction slots into
 * delegate fields. ClonePointer builds a second wrapper over the same pointer by copying those
 * delegates instead of binding again. Abort and StartTransaction each take a reference on the
 * wrapper, run the native method inside a constrained finally block between the call context's
 * before and after events, and return the HRESULT. ReleaseHandle clears both delegates before the
 * base class releases the pointer.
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
    // -----  ITransactionLocal
    // -----
    // ---------------------------------------------------------------------------------------------

    public sealed class ITransactionLocal : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// Slots 3 to 5 are the inherited transaction methods that follow the three IUnknown slots;
        /// only Abort, at 4, is bound.
        /// </summary>
        const uint InterfaceMethodIdx_Commit = 3;
        const uint InterfaceMethodIdx_Abort = 4;
        const uint InterfaceMethodIdx_GetTransactionInfo = 5;
        //
        // ------------
        //
        const uint InterfaceMethodIdx_GetOptionsObject = 6;
        /// <summary>
        /// The interface's own methods come after the inherited ones, so StartTransaction sits at
        /// slot 7.
        /// </summary>
        const uint InterfaceMethodIdx_StartTransaction = 7;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ITransactionLocal__StartTransaction(
              [In] IntPtr pThis,
              [In] int isoLevel, 
              [In] uint isoFlags, 
              [In] IntPtr pOtherOptions, 
              out uint pulTransactionLevel);
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ITransaction__Abort(
              [In] IntPtr pThis, 
              [In] IntPtr pboidReason, 
              [In] int fRetaining, 
              [In] int fAsync);
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out ITransactionLocal ppInterface);
        //
        // Interface methods
        //
        ITransaction__Abort m_ITransaction__Abort; // || this interface COM method
        /// <summary>
        /// Both fields are filled either by FromComponent's binding or by copying from another
        /// instance in the private copy constructor.
        /// </summary>
        ITransactionLocal__StartTransaction m_ITransactionLocal__StartTransaction; // || this interface COM method
        //
        // ctors and dtors
        //
        private ITransactionLocal() {}

        /// <summary>
        /// Used by ClonePointer: adopts x's COM pointer and bound delegates, holding a reference on
        /// x while copying so its handle cannot be released mid-copy.
        /// </summary>
        private ITransactionLocal(ITransactionLocal x)
        {
            // bAdded records whether the reference on x was taken, so x is released only if it
            // was.
            bool bAdded
                 = false;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //
                x.DangerousAddRef(ref bAdded);

                // built-in handle assign
                ConstructorCode_SetComPointer(x.handle);

                // interface methods
                m_ITransaction__Abort
                    = x.m_ITransaction__Abort;

                // The copied delegates stay usable because they point into the vtable of the same
                // interface pointer the new wrapper adopts.
                m_ITransactionLocal__StartTransaction
                    = x.m_ITransactionLocal__StartTransaction;
            }
            finally
            {
                if (bAdded)
                {
                    x.DangerousRelease();
                }
            }
        }
        //
        //
        //
        public static ITransactionLocal FromComponent(
            t_com_ptr_wrapper Component,
            out HResultCode   outErrorCode)
        {
            // Only the QueryInterface call assigns hr; it reaches the caller unchanged through
            // outErrorCode.
            HResultCode hr
                = HResultCode.S_OK;

            ITransactionLocal result_Interface
                = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's raw handle valid during the query; mustRelease tells the
                    // finally whether to release.
                    Component.DangerousAddRef(ref mustRelease);

                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(Component);

                    //
                    // Get helper-class interface
                    //
                    IUnknown__QueryInterface
                          m_LocalOleDbIID__QueryInterface
                         = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                    // The constrained finally keeps the query from being interrupted between the
                    // native call returning a pointer and result_Interface holding it.
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        //  prepare critical code scheme according to preserving standard
                    }
                    finally
                    {
                        //  call COM method
                        hr 
                            = m_LocalOleDbIID__QueryInterface(
                                Component.DangerousGetHandle(),
                                StdOleDbIID.IID_ITransactionLocal,
                                out result_Interface
                            );
                    }
                }
                finally
                {
                    if (mustRelease)
                    {
                        // Component can be released right after the query because the queried
                        // interface carries its own reference.
                        Component.DangerousRelease();
                    }
                }

                //
                // Get the handle then bind to COM-method(s)
                //
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    // Bound only after a successful query with a valid handle; otherwise both
                    // delegate fields stay null.
                    t_com_vtbl_binder vtb 
                        = new t_com_vtbl_binder(result_Interface);

                    vtb.BindToMethod<ITransaction__Abort>(
                        InterfaceMethodIdx_Abort,
                        out result_Interface.m_ITransaction__Abort);

                    vtb.BindToMethod<ITransactionLocal__StartTransaction>(
                        InterfaceMethodIdx_StartTransaction,
                        out result_Interface.m_ITransactionLocal__StartTransaction);
                }
            }
            catch
            {
                // Disposes any wrapper already produced before rethrowing, so its interface
                // reference is released.
                fendevio.lib.structure.DisposeUtils.Exec(result_Interface);

                throw;
            }

            outErrorCode
                = hr;

            return result_Interface;
        }
        //
        //
        //
        public ITransactionLocal ClonePointer()
        {
            // No QueryInterface and no rebinding happen here; the new wrapper starts with this
            // instance's handle and delegates.
            ITransactionLocal error_code_r 
                = null;

            error_code_r 
                = new ITransactionLocal(this);
                                
            return error_code_r;
        }
        //
        //
        //
        public HResultCode Abort(t_com_call_ctx call_ctx, bool fRetaining, bool fAsync)
        {
            bool mustRelease = false;
            // E_UNEXPECTED reaches EvAfterCall and the caller if the native call throws before
            // errCode is assigned.
            HResultCode errCode = HResultCode.E_UNEXPECTED;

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
                        // No reason is passed (pboidReason is null), and the bool flags become
                        // integer BOOLs: fRetaining true with fAsync false sends 1 and 0.
                        errCode = m_ITransaction__Abort(
                            DangerousGetHandle(),
                            IntPtr.Zero,
                            fRetaining ? 1 : 0,
                            fAsync     ? 1 : 0
                            );
                    }
                    finally
                    {
                        // Runs even if the native call throws, so the context always sees the
                        // final errCode.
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
        //
        //
        public HResultCode StartTransaction(
            t_com_call_ctx call_ctx, 
            int isoLevel, 
            uint isoFlags, 
            out uint outTransactionLevel,
            ref bool tr_was_activated)
        {
            bool mustRelease = false;
            // E_UNEXPECTED is reported if the native call throws before errCode is set.
            HResultCode errCode = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference keeps the handle valid for the whole native call.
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
                        // pOtherOptions is passed as null, so no options object reaches the
                        // provider; isoLevel and isoFlags go through unchanged, and
                        // outTransactionLevel receives the level the call reports.
                        errCode 
                            = m_ITransactionLocal__StartTransaction(
                                DangerousGetHandle(),
                                isoLevel,
                                isoFlags,
                                /*pOtherOptions*/IntPtr.Zero,
                                out outTransactionLevel);

                        // tr_was_activated is set only once the native call returns, true when
                        // errCode reports success; if the call throws, the caller's prior value is
                        // kept.
                        tr_was_activated
                            = errCode.succeeded();
                    }
                    finally
                    {
                        // The after-call event is in an inner finally, so it runs whether
                        // StartTransaction returns or throws.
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
            // Both bound pointers were read from this interface's vtable, so they are dropped
            // before the base class releases it; a clone keeps its own copies.
            m_ITransaction__Abort
                = null;

            m_ITransactionLocal__StartTransaction
                = null;

            return base.ReleaseHandle();
        }
    }
}
