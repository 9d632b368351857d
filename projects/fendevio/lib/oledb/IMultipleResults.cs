/*
 * Wraps an OLE DB multiple-results COM interface so managed code can fetch the results of a
 * command one after another. FromComponent calls QueryInterface through slot 0 of an existing
 * component for this interface, then binds the GetResult slot of the returned pointer into
 * delegate fields on the new instance. Both GetResult overloads take a reference on the wrapper
 * for the length of the native call, run it inside a constrained finally block, and bracket it
 * with the call context's before and after events. ReleaseHandle drops the bound delegates before
 * the base class releases the COM pointer.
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
    // -----  IMultipleResults
    // -----
    // ---------------------------------------------------------------------------------------------

    public sealed class IMultipleResults : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// GetResult is the first method after the three IUnknown slots (QueryInterface, AddRef,
        /// Release), hence index 3.
        /// </summary>
        const uint InterfaceMethodIdx_GetResult = 3;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IMultipleResults__GetResult(
              [In] IntPtr pThis, 
              [In] IntPtr pUnkOuter, 
              [In] IntPtr lResultFlag, // only DBRESULTFLAG_DEFAULT is supported
              [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
              out IntPtr pcRowsAffected, 
              out t_com_ptr ppRowset
              );
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IMultipleResults__GetResult_no_rowset(
              [In] IntPtr pThis, 
              [In] IntPtr pUnkOuter, 
              [In] IntPtr lResultFlag, // only DBRESULTFLAG_DEFAULT is supported
              [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
              out IntPtr pcRowsAffected, 
              [In] IntPtr ppZeroPtr
              );
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out IMultipleResults ppInterface
              );
        //
        // Interface methods
        //
        IMultipleResults__GetResult m_IMultipleResults__GetResult; // || this interface COM method
        /// <summary>
        /// Both delegate fields are bound to the same vtable slot 3 and differ only in the last
        /// parameter: one marshals the returned result object, the other passes a raw pointer so a
        /// null can be sent and no object is requested.
        /// </summary>
        IMultipleResults__GetResult_no_rowset m_IMultipleResults__GetResult_no_rowset; // || this interface COM method
        //
        private IMultipleResults()
        {
        }
        //
        //
        //
        public static IMultipleResults FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            // Only the QueryInterface call assigns hr, and its value is copied unchanged into
            // outErrorCode.
            HResultCode hr = HResultCode.S_OK;

            IMultipleResults result_Interface
                = null;

            // The outer try exists for its catch: any exception while querying or binding disposes
            // the partly built wrapper and rethrows, so the interface reference it may already
            // hold is not left behind.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Holding a reference on Component keeps its raw handle valid while it is used
                    // below; mustRelease records whether the reference was taken, so the finally
                    // releases only what was acquired.
                    Component.DangerousAddRef(ref mustRelease);

                    // Reads Component's vtable so slot 0 can be invoked as QueryInterface with an
                    // out parameter typed as this class, which delivers the new pointer already
                    // wrapped.
                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(Component);

                    //
                    // Get helper-class interface
                    //
                    IUnknown__QueryInterface
                          m_LocalOleDbIID__QueryInterface
                         = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                    // The empty try with the work in its finally makes the QueryInterface call a
                    // constrained region, so it cannot be interrupted between the native call
                    // returning a new interface pointer and that pointer landing in
                    // result_Interface.
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        //  prepare critical code scheme according to preserving standard
                    }
                    finally
                    {
                        hr 
                            = m_LocalOleDbIID__QueryInterface(
                                Component.DangerousGetHandle()
                              , StdOleDbIID.IID_IMultipleResults
                              , out result_Interface
                             );
                    }
                }
                finally
                {
                    // Component is released right after QueryInterface, because the queried
                    // interface carries its own COM reference.
                    if (mustRelease)
                    {
                        Component.DangerousRelease();
                    }
                }

                //
                // Get the handle then bind to COM-method(s)
                //
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    // Methods are bound only on a successful HRESULT and a valid handle; otherwise
                    // the delegate fields stay null, so callers must check outErrorCode before
                    // calling GetResult.
                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(result_Interface);

                    vtb.BindToMethod<IMultipleResults__GetResult>(
                        InterfaceMethodIdx_GetResult,
                        out result_Interface.m_IMultipleResults__GetResult);

                    // Same slot as above, bound a second time under the signature that takes a
                    // plain IntPtr for ppRowset.
                    vtb.BindToMethod<IMultipleResults__GetResult_no_rowset>(
                        InterfaceMethodIdx_GetResult,
                        out result_Interface.m_IMultipleResults__GetResult_no_rowset);
                }
            }
            catch
            {
                // Disposes whatever wrapper QueryInterface produced before the original exception
                // is rethrown, so its interface reference is released rather than carried along.
                fendevio.lib.structure.DisposeUtils.Exec(result_Interface);

                throw;
            }

            outErrorCode
                = hr;

            return result_Interface
                ;
        }
        //
        //
        //
        public HResultCode GetResult(t_com_call_ctx call_ctx, /*result*/out IntPtr outRowsAffected)
        {
            // Fetches the next result without asking for a result object: pUnkOuter and ppRowset
            // are null and riid is IID_NULL, so only the affected-row count comes back; failures
            // are returned as the HRESULT, not thrown.
            bool mustRelease
                = false;

            // E_UNEXPECTED is what EvAfterCall and the caller see if the native call throws before
            // errCode is assigned.
            HResultCode errCode 
                = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference on this wrapper keeps DangerousGetHandle valid for the whole
                // native call even if another thread disposes the wrapper meanwhile.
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
                    // EvBeforeCall runs immediately before the native call; the inner finally
                    // ensures EvAfterCall always runs with the final errCode, including when the
                    // call throws.
                    call_ctx.EvBeforeCall();

                    try
                    {
                        errCode
                            =m_IMultipleResults__GetResult_no_rowset(
                                DangerousGetHandle(),
                                IntPtr.Zero,
                                DBRESULTFLAG.DEFAULT,
                                fendevio.lib.com.StdComIID.IID_NULL,
                                out outRowsAffected,
                                IntPtr.Zero);
                    }
                    finally
                    {
                        call_ctx.EvAfterCall(errCode);
                    }
                }
                // end of critical section                
            }
            finally
            {
                if (mustRelease)
                {
                    // Balances the add-ref above only when it actually took effect.
                    DangerousRelease();
                }
            }

            return errCode;

        }

        /// <summary>
        /// Same sequence as the other overload, but the result object is requested through
        /// IID_IUnknown and handed back untyped in outResultObj together with the row count.
        /// </summary>
        public HResultCode GetResult(t_com_call_ctx call_ctx, /*result*/out IntPtr outRowsAffected, /*result*/out t_com_ptr outResultObj)
        {
            bool mustRelease
                = false
                ;

            HResultCode errCode 
                = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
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
                        //5 call COM method:
                        // HRESULT GetResult( [in]  IUnknown *pUnkOuter,
                        //                    [in]  DBRESULTFLAGENUM lResultFlag,
                        //                    [in]  REFIID riid,
                        //                    [out] DBROWCOUNT *pcRowsAffected,
                        //                    [out] IUnknown **ppRowset);
                        errCode
                            = m_IMultipleResults__GetResult(
                                DangerousGetHandle(),
                                IntPtr.Zero,
                                DBRESULTFLAG.DEFAULT,
                                fendevio.lib.com.StdComIID.IID_IUnknown,
                                out outRowsAffected,
                                out outResultObj);
                    }
                    finally
                    {
                        // Runs even if the native call throws, in which case errCode is still
                        // E_UNEXPECTED.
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

            return errCode
                ;
        }
        //
        // handle destructor impl
        //
        protected override bool ReleaseHandle()
        {
            // The bound method pointers were read from this interface's vtable, so they are
            // dropped together with it; the base class result is returned unchanged.
            m_IMultipleResults__GetResult
                = null;

            m_IMultipleResults__GetResult_no_rowset
                = null;

            return base.ReleaseHandle();
        }
    }
}
