/*
 * Wraps a COM pointer to the OLE DB ITransactionObject interface in a handle wrapper and calls its
 * vtable directly. FromComponent queries an existing component for the interface through its
 * QueryInterface slot, then binds the GetTransactionObject slot into a delegate cached on the new
 * wrapper. ClonePointer copies both the pointer and the cached delegate into a second wrapper.
 * GetTransactionObject invokes the cached delegate while holding a handle reference, and
 * ReleaseHandle drops the delegate before the base release.
 */
using fendevio.lib.com;
using fendevio.lib.structure;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace fendevio.lib.oledb
{
    public sealed class ITransactionObject : t_com_ptr_wrapper
    {
        /// <summary>
        /// Vtable slot indices: slots 0 to 2 are the IUnknown methods, so the interface's own
        /// method is in slot 3.
        /// </summary>
        const uint InterfaceMethodIdx_QueryInterface = 0;
        const uint InterfaceMethodIdx_AddRef = 1;
        const uint InterfaceMethodIdx_Release = 2;
        const uint InterfaceMethodIdx_GetTransactionObject = 3;

        private ITransactionObject() { }

        /// <summary>
        /// Private copy-constructor used by ClonePointer.
        /// </summary>
        /// <param name="x">Instance to be copied</param>
        private ITransactionObject(ITransactionObject x)
        {
            var refAdded = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                // Holding a reference keeps x's handle from being released while its pointer and
                // delegate are copied.
                x.DangerousAddRef(ref refAdded);

                ConstructorCode_SetComPointer(x.handle);
                m_ITransactionObject__GetTransactionOject = x.m_ITransactionObject__GetTransactionOject;
            }
            finally
            {
                // Only a reference that was actually added is released.
                if (refAdded) { x.DangerousRelease(); }
            }
        }

        public static ITransactionObject FromComponent(t_com_ptr_wrapper Component, out HResultCode outErrorCode)
        {
            var retHr = HResultCode.S_OK;
            ITransactionObject itx = null;

            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                var componentRefAdded = false;
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    // Keeps Component's handle alive across binding the vtable and the
                    // QueryInterface call.
                    Component.DangerousAddRef(ref componentRefAdded);

                    var bnd = new t_com_vtbl_binder(Component);
                    var qi = bnd.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);

                    RuntimeHelpers.PrepareConstrainedRegions();
                    // The empty try with the call in finally runs the QueryInterface in a
                    // constrained region, so the call and the assignment to itx are not
                    // interrupted by an asynchronous exception.
                    try { }
                    finally
                    {
                        retHr = qi(Component.DangerousGetHandle(), fendevio.lib.oledb.StdOleDbIID.IID_ITransactionObject, out itx);
                    }
                }
                finally
                {
                    if (componentRefAdded) { Component.DangerousRelease(); }
                }

                // Slot 3 is bound only after a successful query that produced a valid handle;
                // otherwise the wrapper is returned unbound, with the failing HRESULT in
                // outErrorCode.
                if (!fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed(retHr) && !itx.IsInvalid)
                {
                    var bnd = new t_com_vtbl_binder(itx);
                    bnd.BindToMethod(InterfaceMethodIdx_GetTransactionObject, out itx.m_ITransactionObject__GetTransactionOject);
                }
            }
            catch
            {
                // A partly built wrapper is disposed before the exception propagates.
                DisposeUtils.Exec(itx);
                throw;
            }

            outErrorCode = retHr;
            return itx;
        }

        public ITransactionObject ClonePointer()
        {
            return new ITransactionObject(this);
        }

        [SuppressUnmanagedCodeSecurity]

        delegate HResultCode ITransactionObject__GetTransactionOject(
          [In] IntPtr pThis,
          [In] uint ulTransactionLevel,
          out t_com_ptr ppTransactionObject);

        [SuppressUnmanagedCodeSecurity]
        delegate HResultCode IUnknown__QueryInterface(
          [In] IntPtr pThis
        , [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid
        , out ITransactionObject ppInterface);

        /// <summary>
        /// Cached slot-3 delegate, shared by clones and cleared in ReleaseHandle.
        /// </summary>
        ITransactionObject__GetTransactionOject m_ITransactionObject__GetTransactionOject;

        public t_com_ptr GetTransactionObject(t_com_call_ctx call_ctx, uint TransactionLevel)
        {
            t_com_ptr pTransactionObject = default(t_com_ptr);
            // E_UNEXPECTED is what EvAfterCall receives if the delegate throws before assigning a
            // result.
            var retHr = HResultCode.E_UNEXPECTED;

            RuntimeHelpers.PrepareConstrainedRegions();
            bool refAdded = false;
            try
            {
                DangerousAddRef(ref refAdded);
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    call_ctx.EvBeforeCall();
                    try
                    {
                        // The HRESULT is not returned to the caller; it reaches only
                        // call_ctx.EvAfterCall.
                        retHr = m_ITransactionObject__GetTransactionOject(DangerousGetHandle(), TransactionLevel, out pTransactionObject);
                    }
                    finally
                    {
                        call_ctx.EvAfterCall(retHr);
                    }
                }
            }
            finally
            {
                if (refAdded) { DangerousRelease(); }
            }

            return pTransactionObject;
        }

        protected override bool ReleaseHandle()
        {
            // Clearing the delegate leaves no bound vtable method on a wrapper whose pointer has
            // been released.
            m_ITransactionObject__GetTransactionOject = null;
            return base.ReleaseHandle();
        }
    }
}
