/*
 * Wraps the OLE DB sources-rowset COM interface, whose single method returns an object built from
 * a caller-supplied array of property sets. FromComponent calls QueryInterface through slot 0 of
 * an existing component for this interface and binds slot 3 of the returned pointer.
 * GetSourcesRowset takes a reference on the wrapper for the length of the native call, runs it
 * inside a constrained finally block between the call context's before and after events, and
 * returns the HRESULT. ReleaseHandle clears the bound delegate before the base class releases the
 * pointer.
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

using BOOL = global::System.Int32;

namespace fendevio.lib.oledb
{
    /// <summary>
    /// The instance holds the COM pointer and its one bound method pointer; each public call first
    /// takes a reference on the instance.
    /// </summary>
    public sealed class ISourcesRowset : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// GetSourcesRowset is the first method after QueryInterface, AddRef and Release.
        /// </summary>
        const uint InterfaceMethodIdx_GetSourcesRowset = 3;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ISourcesRowset__GetSourcesRowset(
              [In] IntPtr pThis,
              [In] IntPtr pUnkOuter,

              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid,
              [In] uint cPropertySets,
              [In] IntPtr rgPropertySets/* [in, size_is(cPropertySets)] DBPROPSET rgPropertySets[ ] */,
              out t_com_ptr ppSourcesRowset);
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr                                      pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out ISourcesRowset                               ppInterface
              );
        //
        // Interface methods
        //
        ISourcesRowset__GetSourcesRowset m_ISourcesRowset__GetSourcesRowset; // || this interface COM method
        //
        private ISourcesRowset()
        {
        }
        //
        //
        //
        public static ISourcesRowset FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            // Only the QueryInterface call assigns hr; it reaches the caller unchanged through
            // outErrorCode.
            HResultCode hr = HResultCode.S_OK;

            ISourcesRowset result_Interface
                = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's raw handle valid during the query; mustRelease records
                    // whether the finally has a reference to give back.
                    Component.DangerousAddRef(ref mustRelease);

                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(Component);

                    //
                    // Get helper-class interface
                    //
                    IUnknown__QueryInterface
                          m_LocalOleDbIID__QueryInterface
                         = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                    // The constrained finally keeps the QueryInterface call from being interrupted
                    // after the native call returns a pointer but before result_Interface holds
                    // it.
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                        //  prepare critical code scheme according to preserving standard
                    }
                    finally
                    {
                        hr 
                            = m_LocalOleDbIID__QueryInterface(
                                Component.DangerousGetHandle(),
                                StdOleDbIID.IID_ISourcesRowset,
                                out result_Interface
                             );
                    }
                }
                finally
                {
                    if (mustRelease)
                    {
                        // The queried interface carries its own reference, so Component can be
                        // released straight after the query.
                        Component.DangerousRelease();
                    }
                }

                //
                // Get the handle then bind to COM-method(s)
                //
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(result_Interface);

                    // Bound only after a successful query with a valid handle; on failure the
                    // delegate stays null and the caller must check outErrorCode.
                    vtb.BindToMethod<ISourcesRowset__GetSourcesRowset>(
                        InterfaceMethodIdx_GetSourcesRowset,
                        out result_Interface.m_ISourcesRowset__GetSourcesRowset);
                }
            }
            catch
            {
                // Disposes any wrapper already produced before rethrowing, releasing its interface
                // reference.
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
        public HResultCode GetSourcesRowset(
            t_com_call_ctx call_ctx, 
            uint cProperties,
            IntPtr rgProperties,
            out t_com_ptr ppSourcesRowset)
        {
            bool mustRelease
                = false
                ;

            // E_UNEXPECTED reaches EvAfterCall and the caller if the native call throws before
            // errCode is assigned.
            HResultCode errCode 
                = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference keeps the handle valid for the whole native call even if the
                // wrapper is disposed on another thread.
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
                    // The after-call event sits in an inner finally, so it runs with the final
                    // errCode even when the native call throws.
                    call_ctx.EvBeforeCall();

                    try
                    {
                        // rgProperties is passed through untouched, so its memory must stay valid
                        // and hold cProperties property-set entries for the length of the call;
                        // the result is requested as IUnknown and returned untyped in
                        // ppSourcesRowset.
                        errCode
                            = m_ISourcesRowset__GetSourcesRowset(
                                DangerousGetHandle(),
                                IntPtr.Zero/*null, this interface must be used without aggregation */,
                                fendevio.lib.com.StdComIID.IID_IUnknown,
                                cProperties,
                                rgProperties,
                                out ppSourcesRowset);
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
            // Drops the bound method pointer together with the interface pointer it was read from,
            // then returns the base class result.
            m_ISourcesRowset__GetSourcesRowset
                = null;

            return base.ReleaseHandle();
        }
    }
}
