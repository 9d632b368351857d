/*
 * Wraps the OLE DB SQL error-info COM interface, which reports a SQLSTATE string and a native
 * error number. FromComponent calls QueryInterface through slot 0 of an existing component for
 * this interface and binds GetSQLInfo at slot 3 of the returned pointer. GetSQLInfo takes a
 * reference on the wrapper for the length of the native call, runs it inside a constrained finally
 * block between the call context's before and after events, and returns the HRESULT instead of
 * throwing. ReleaseHandle clears the bound delegate before the base class releases the pointer.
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
    // -----  ISQLErrorInfo
    // -----
    // ---------------------------------------------------------------------------------------------

    public sealed class ISQLErrorInfo : t_com_ptr_wrapper
    {
        //
        // COM interface IID and methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        const uint InterfaceMethodIdx_AddRef = StdComInterfaceMethod.IUnknown__AddRef;
        const uint InterfaceMethodIdx_Release = StdComInterfaceMethod.IUnknown__Release;
        /// <summary>
        /// GetSQLInfo is the first method after QueryInterface, AddRef and Release.
        /// </summary>
        const uint InterfaceMethodIdx_GetSQLInfo = 3;
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode ISQLErrorInfo__GetSQLInfo(
              [In] IntPtr pThis, 
              
              [MarshalAs(UnmanagedType.BStr), Out]
              out string pbstrSQLState, 
              out int plNativeError);
        //
        //
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis, 
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid, 
              out ISQLErrorInfo ppInterface);
        //
        // Interface methods
        //
        ISQLErrorInfo__GetSQLInfo m_ISQLErrorInfo__GetSQLInfo;
        //
        private ISQLErrorInfo()
        {
        }
        //
        //
        //
        public static ISQLErrorInfo FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            // Only the QueryInterface call assigns hr; it is copied unchanged into outErrorCode.
            HResultCode hr 
                = HResultCode.S_OK;

            ISQLErrorInfo result_Interface
                = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                //  preserving code scheme is stated in https://msdn.microsoft.com/en-us/library/bb384419(v=VS.90).aspx
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's raw handle valid while it is queried; mustRelease tells
                    // the finally whether there is a reference to give back.
                    Component.DangerousAddRef(ref mustRelease);

                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(Component);

                    //
                    // Get helper-class interface
                    //
                    IUnknown__QueryInterface
                          m_LocalOleDbIID__QueryInterface
                         = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface/*0*/);

                    // The QueryInterface call sits in a constrained finally so nothing interrupts
                    // it between the native call handing out a new pointer and result_Interface
                    // receiving it.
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
                                StdOleDbIID.IID_ISQLErrorInfo,
                                out result_Interface
                             );
                    }
                }
                finally
                {
                    // Component is released as soon as the query is done, because the queried
                    // interface holds its own reference.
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
                    t_com_vtbl_binder vtb 
                        = new t_com_vtbl_binder(result_Interface);

                    // Bound only after a successful query with a valid handle; otherwise the
                    // delegate stays null and GetSQLInfo must not be called.
                    vtb.BindToMethod<ISQLErrorInfo__GetSQLInfo>(
                        InterfaceMethodIdx_GetSQLInfo,
                        out result_Interface.m_ISQLErrorInfo__GetSQLInfo);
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

            return result_Interface
                ;
        }
        //
        //
        //
        public HResultCode GetSQLInfo(t_com_call_ctx call_ctx, out string SQLState, out int NativeError)
        {
            bool mustRelease
                = false;

            // E_UNEXPECTED is reported to EvAfterCall and the caller if the native call throws
            // before errCode is set.
            HResultCode errCode 
                = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // The reference keeps the handle valid for the native call even if the wrapper is
                // disposed on another thread.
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
                        // The SQLSTATE arrives as a BSTR that the marshaller converts to a string;
                        // NativeError is the provider's own numeric code. Both are outputs only.
                        errCode = m_ISQLErrorInfo__GetSQLInfo(
                            DangerousGetHandle(),
                            out SQLState,
                            out NativeError);
                    }
                    finally
                    {
                        // Runs even when the native call throws, so the context always sees a
                        // matching after-call event.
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
            // Drops the bound method pointer along with the interface pointer it came from, then
            // lets the base class release the handle.
            m_ISQLErrorInfo__GetSQLInfo
                = null;

            return base.ReleaseHandle();
        }
    }
}
