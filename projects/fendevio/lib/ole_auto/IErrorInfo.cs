/*
 * Holds one reference to an OLE Automation error object and calls its methods through delegates
 * bound to vtable slots. FromComponent calls QueryInterface on an existing component through slot
 * 0. Only when that succeeds and yields a valid pointer does it bind the five getters into the new
 * wrapper's fields. Each getter adds a reference to its own handle and brackets the native call
 * with EvBeforeCall and EvAfterCall on the given call context, then releases the reference. This
 * keeps the handle from being released during the call. ReleaseHandle clears the delegates before
 * the base class releases the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;

namespace fendevio.lib.ole_auto
{
    // ---------------------------------------------------------------------------------------------
    // -----
    // -----  IErrorInfo
    // -----
    // ---------------------------------------------------------------------------------------------

    /// <summary>
    /// Owns one reference to an OLE Automation IErrorInfo and calls its methods through delegates
    /// bound to the vtable slots.
    /// </summary>
    public sealed class IErrorInfo : t_com_ptr_wrapper
    {
        //
        // COM interface methods enumeration
        //
        const uint InterfaceMethodIdx_QueryInterface = StdComInterfaceMethod.IUnknown__QueryInterface;
        /// <summary>
        /// Slots 3 to 7 follow the three IUnknown slots, in the order the interface declares its
        /// methods.
        /// </summary>
        const uint InterfaceMethodIdx_GetGUID = 3;
        const uint InterfaceMethodIdx_GetSource = 4;
        const uint InterfaceMethodIdx_GetDescription = 5;
        const uint InterfaceMethodIdx_GetHelpFile = 6;
        const uint InterfaceMethodIdx_GetHelpContext = 7;
        //
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IErrorInfo__GetGUID([In] IntPtr pThis, out Guid pGUID);

        /// <summary>
        /// The three string getters share this one delegate type because their native signatures
        /// are the same.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IErrorInfo__GetBSTR([In] IntPtr pThis, [MarshalAs(UnmanagedType.BStr), Out] out string pBstr);

        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IErrorInfo__GetHelpContext([In] IntPtr pThis, out uint pdwHelpContext);

        /// <summary>
        /// The out parameter is marshaled into a new IErrorInfo wrapper created through the private
        /// constructor. The returned interface pointer is then owned by that wrapper as soon as the
        /// call returns.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface(
              [In] IntPtr pThis,
              [In, MarshalAs(UnmanagedType.LPStruct)] System.Guid riid,
              out IErrorInfo ppInterface);
        //
        // Interface methods
        //
        IErrorInfo__GetGUID m_IErrorInfo__GetGUID;
        /// <summary>
        /// These stay null unless FromComponent reaches the bind step, and ReleaseHandle sets them
        /// back to null.
        /// </summary>
        IErrorInfo__GetBSTR m_IErrorInfo__GetSource;
        IErrorInfo__GetBSTR m_IErrorInfo__GetDescription;
        IErrorInfo__GetBSTR m_IErrorInfo__GetHelpFile;
        IErrorInfo__GetHelpContext m_IErrorInfo__GetHelpContext;
        //
        private IErrorInfo()
        {
        }
        //
        // The methods are bound only for a success code and a valid pointer; the caller checks
        // outErrorCode first.
        //
        public static IErrorInfo FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            HResultCode hr = HResultCode.S_OK;
            IErrorInfo result_Interface = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                bool mustRelease = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's handle from being released while its raw pointer is in
                    // use. mustRelease becomes true only if a reference was actually added, and
                    // the finally below checks it.
                    Component.DangerousAddRef(ref mustRelease);

                    // Only slot 0 of Component's vtable is needed here, to reach QueryInterface.
                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(Component);

                    IUnknown__QueryInterface queryInterface = vtb.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);

                    RuntimeHelpers.PrepareConstrainedRegions();
                    // The empty try with the call in finally runs QueryInterface in a constrained
                    // region. A thread abort then cannot land between the native call returning
                    // and result_Interface taking the pointer.
                    try
                    {
                    }
                    finally
                    {
                        hr = queryInterface(Component.DangerousGetHandle(), StdComIID.IID_IErrorInfo, out result_Interface);
                    }
                }
                finally
                {
                    // Balances the add-ref whether QueryInterface succeeded, failed or threw.
                    if (mustRelease)
                    {
                        Component.DangerousRelease();
                    }
                }

                // Both checks must pass before slots are read from the new object's vtable. A
                // failure code leaves the wrapper without a usable pointer, and its delegates stay
                // unbound.
                if (hr.succeeded() && !result_Interface.IsInvalid)
                {
                    // Binds against the returned IErrorInfo pointer rather than Component, since
                    // QueryInterface may hand back a different pointer.
                    t_com_vtbl_binder vtb = new t_com_vtbl_binder(result_Interface);

                    vtb.BindToMethod<IErrorInfo__GetGUID>(InterfaceMethodIdx_GetGUID, out result_Interface.m_IErrorInfo__GetGUID);
                    vtb.BindToMethod<IErrorInfo__GetBSTR>(InterfaceMethodIdx_GetSource, out result_Interface.m_IErrorInfo__GetSource);
                    vtb.BindToMethod<IErrorInfo__GetBSTR>(InterfaceMethodIdx_GetDescription, out result_Interface.m_IErrorInfo__GetDescription);
                    vtb.BindToMethod<IErrorInfo__GetBSTR>(InterfaceMethodIdx_GetHelpFile, out result_Interface.m_IErrorInfo__GetHelpFile);
                    vtb.BindToMethod<IErrorInfo__GetHelpContext>(InterfaceMethodIdx_GetHelpContext, out result_Interface.m_IErrorInfo__GetHelpContext);
                }
            }
            catch
            {
                // An exception after QueryInterface, for example while binding, disposes the
                // wrapper obtained so far so its reference is released. It is then rethrown, and
                // the caller never gets a partly bound object.
                fendevio.lib.structure.DisposeUtils.Exec(result_Interface);
                throw;
            }

            outErrorCode = hr;
            return result_Interface;
        }
        //
        // Interface calls
        //
        public HResultCode GetGUID(t_com_call_ctx call_ctx, out Guid guid)
        {
            // If the native call throws, guid stays Empty and errCode stays E_UNEXPECTED, which is
            // also the value passed to EvAfterCall.
            guid = Guid.Empty;
            bool mustRelease = false;
            HResultCode errCode = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref mustRelease);

                // EvBeforeCall runs only after the add-ref. Every call that reaches it is matched
                // by EvAfterCall in the inner finally, so the pair stays balanced even when the
                // native call throws.
                call_ctx.EvBeforeCall();
                try
                {
                    errCode = m_IErrorInfo__GetGUID(DangerousGetHandle(), out guid);
                }
                finally
                {
                    call_ctx.EvAfterCall(errCode);
                }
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

        /// <summary>
        /// The three string getters differ only in the bound delegate, so they all go through
        /// Helper__GetBSTR.
        /// </summary>
        public HResultCode GetSource(t_com_call_ctx call_ctx, out string source)
        {
            return Helper__GetBSTR(m_IErrorInfo__GetSource, call_ctx, out source);
        }

        public HResultCode GetDescription(t_com_call_ctx call_ctx, out string description)
        {
            return Helper__GetBSTR(m_IErrorInfo__GetDescription, call_ctx, out description);
        }

        public HResultCode GetHelpFile(t_com_call_ctx call_ctx, out string helpFile)
        {
            return Helper__GetBSTR(m_IErrorInfo__GetHelpFile, call_ctx, out helpFile);
        }

        public HResultCode GetHelpContext(t_com_call_ctx call_ctx, out uint helpContext)
        {
            // Same pattern as GetGUID with a uint result. helpContext stays 0 and errCode stays
            // E_UNEXPECTED if the native call throws.
            helpContext = 0;
            bool mustRelease = false;
            HResultCode errCode = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref mustRelease);

                call_ctx.EvBeforeCall();
                try
                {
                    errCode = m_IErrorInfo__GetHelpContext(DangerousGetHandle(), out helpContext);
                }
                finally
                {
                    call_ctx.EvAfterCall(errCode);
                }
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

        /// <summary>
        /// The marshaler copies the returned BSTR into the string and frees it.
        /// </summary>
        private HResultCode Helper__GetBSTR(IErrorInfo__GetBSTR method, t_com_call_ctx call_ctx, out string value)
        {
            value = null;
            bool mustRelease = false;
            HResultCode errCode = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                DangerousAddRef(ref mustRelease);

                call_ctx.EvBeforeCall();
                try
                {
                    // method is one of the delegates bound in FromComponent. It is always called
                    // with this object's own handle, never with the component it was queried from.
                    errCode = method(DangerousGetHandle(), out value);
                }
                finally
                {
                    call_ctx.EvAfterCall(errCode);
                }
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
            // The delegates point into the vtable of the object about to be released, so they are
            // cleared before the base class releases the pointer.
            m_IErrorInfo__GetGUID = null;
            m_IErrorInfo__GetSource = null;
            m_IErrorInfo__GetDescription = null;
            m_IErrorInfo__GetHelpFile = null;
            m_IErrorInfo__GetHelpContext = null;

            return base.ReleaseHandle();
        }
    }
}
