/*
 * Wraps an OLE DB ITransaction COM pointer as a handle object and calls its Commit and Abort
 * methods through delegates bound to the interface's vtable slots. Connect queries a given object
 * for ITransaction, binds the two methods and returns the new node; on failure, any node already
 * created is disposed and the exception is rethrown. A state field records whether the transaction
 * is active. Callers set it with SetActiveState, while Commit, Abort and ReleaseHandle mark the
 * node completed depending on the HRESULT. When the handle is released while the node is still
 * active, the transaction is aborted first.
 */
using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace fendevio.data.oledb.core
{
    internal sealed class Core_TransactionNode : t_com_ptr_wrapper
    {
        #region Constants
        /// <summary>
        /// A node starts in init, becomes active only through SetActiveState, and moves to
        /// completed after a Commit or Abort that ends the transaction. Only the active state makes
        /// ReleaseHandle abort.
        /// </summary>
        private const Int32 c_state__init = 0;
        private const Int32 c_state__completed = 1;
        private const Int32 c_state__active = 2;
        #endregion

        #region Constants
        /// <summary>
        /// Vtable slot indices in ITransaction order, with the three IUnknown methods first. The
        /// delegate types below must match the native signatures of these slots.
        /// </summary>
        private const UInt32 InterfaceMethodIdx_QueryInterface = 0u;
        private const UInt32 InterfaceMethodIdx_AddRef = 1u;
        private const UInt32 InterfaceMethodIdx_Release = 2u;

        private const UInt32 InterfaceMethodIdx_Commit = 3u;
        [SuppressUnmanagedCodeSecurity] private delegate HResultCode ITransaction__Commit(
            [In] IntPtr pThis,
            [In] Int32 fRetaining,
            [In, MarshalAs(UnmanagedType.U4)] XACTTC grfTC,
            [In] UInt32 grfRM);
        private const UInt32 InterfaceMethodIdx_Abort = 4u;
        [SuppressUnmanagedCodeSecurity] private delegate HResultCode ITransaction__Abort(
            [In] IntPtr pThis,
            [In] IntPtr pboidReason,
            [In] Int32 fRetaining,
            [In] Int32 fAsync);
        private const UInt32 InterfaceMethodIdx_GetTransactionInfo = 5u;
        /// <summary>
        /// Its out parameter is marshaled directly into a new Core_TransactionNode, which becomes
        /// the result of Connect.
        /// </summary>
        [SuppressUnmanagedCodeSecurity] private delegate HResultCode IUnknown__QueryInterface(
            [In] IntPtr pThis,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            out Core_TransactionNode ppInterface);
        #endregion

        #region Fields
        /// <summary>
        /// Kept so that ReleaseHandle can clear COM error info.
        /// </summary>
        private IComApiProvider m_ComApiProvider = null;
        #endregion

        #region Fields
        // --//
        private Int32 m_State = c_state__init;
        // --//
        #endregion

        #region Fields
        ITransaction__Commit m_ITransaction__Commit = null;
        /// <summary>
        /// Bound in Connect from the ITransaction pointer's own vtable. They are null before
        /// binding and again after ReleaseHandle.
        /// </summary>
        ITransaction__Abort m_ITransaction__Abort = null;
        #endregion


        #region constructor Core_TransactionNode()
        /// <summary>
        /// Connect is the only creation path in this class: the node comes from the out value of
        /// its QueryInterface call.
        /// </summary>
        private Core_TransactionNode() : base() { }
        #endregion
        /// <summary>
        /// pUnkTransObject gets an extra reference while its vtable is read and QueryInterface
        /// runs, so its pointer stays valid; the inner finally releases that reference.
        /// </summary>
        public static Core_TransactionNode Connect(IComApiProvider comApiProvider, t_com_ptr_wrapper pUnkTransObject)
        {
            Core_TransactionNode thisObjResult = null;

            #region ==--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//==-- #region
            // --// ErrStackTrace-ExceptionHandler //------------------------------------------...
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                bool tkn_Connection__LockCallbacks = false;
                // --//
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                    #region ==--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//==-- #region
                    // --// -- InterfaceMethod ITransaction::QueryInterface //---------------------------...
                    pUnkTransObject.DangerousAddRef(ref tkn_Connection__LockCallbacks);
                    t_com_vtbl_binder vtblBinder = new t_com_vtbl_binder(pUnkTransObject);
                    IUnknown__QueryInterface __API_ITransaction__QueryInterface = vtblBinder.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);
                    RuntimeHelpers.PrepareConstrainedRegions();
                    // QueryInterface runs in the finally block of an empty constrained try, so the
                    // returned node, which holds the new interface reference, reaches the checks
                    // below. A failed HRESULT or an invalid handle raises an OleDbException, and
                    // the outer catch then disposes any node already created.
                    try { }
                    finally
                    {
                        HResultCode rc = __API_ITransaction__QueryInterface(
                            pUnkTransObject.DangerousGetHandle(),
                            StdOleDbIID.IID_ITransaction,
                            out thisObjResult);
                        if (rc.failed())
                            new OleDbException(
                                rc,
                                ErrSourceID.OleDbTransaction,
                                ErrMessageID.com_err__cant_query_interface_1)
                                .push("ITransaction").raise();
                        if (thisObjResult.IsInvalid)
                            new OleDbException(
                                HResultCode.E_FAIL,
                                ErrSourceID.OleDbTransaction,
                                ErrMessageID.com_err__query_interface_returns_null_ptr_2)
                                .push("ITransaction").push(rc).raise();
                    }
                    #endregion ==--------------------------------------------------------------------------== #endregion

                    thisObjResult.m_ComApiProvider = comApiProvider;

                    #region ==--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//===--//==-- #region
                    // --// -- Bind InterfaceMethod ITransaction::Commit //---------------------------...
                    vtblBinder = new t_com_vtbl_binder(thisObjResult);
                    // Commit and Abort are bound through the queried ITransaction pointer, not
                    // through the object that was passed in.
                    vtblBinder.BindToMethod<ITransaction__Commit>(InterfaceMethodIdx_Commit, out thisObjResult.m_ITransaction__Commit);
                    vtblBinder.BindToMethod<ITransaction__Abort>(InterfaceMethodIdx_Abort, out thisObjResult.m_ITransaction__Abort);
                    #endregion ==--------------------------------------------------------------------------== #endregion
                }
                finally { if (tkn_Connection__LockCallbacks) pUnkTransObject.DangerousRelease(); }
            }
            #region Catch & Finall region(s)
            catch
            {
                DisposeUtils.Exec(ref thisObjResult);
                throw;
            }
            #endregion Catch & Finall region(s)
            #endregion ==------------------------------------------------------------------------------------== #endregion

            return thisObjResult;
        }
        // --//
        public Boolean IsActive { get { return (this.m_State == c_state__active); } }
        // --//
        public void SetActiveState()
        {
            Interlocked.Exchange(ref m_State, c_state__active);
        }
        // --//
        // --//
        public HResultCode Commit(t_com_call_ctx call_ctx, Boolean fRetaining)
        {
            // Holds a reference on the handle so that the pointer stays valid during the call. The
            // commit is synchronous, with no resource-manager flags. The node is marked completed
            // on XACT_E_CANTRETAIN, XACT_E_NOTRANSACTION or XACT_E_CONNECTION_DOWN, and on success
            // when not retaining. A retaining success or any other failure leaves the state
            // unchanged, so ReleaseHandle may still abort later. The HRESULT is returned rather
            // than thrown, and it stays E_UNEXPECTED if the call never runs.
            Boolean tkn = false;
            HResultCode rc = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                this.DangerousAddRef(ref tkn);
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    // EvAfterCall receives the result even if the native call throws.
                    call_ctx.EvBeforeCall();
                    try
                    {
                        rc = m_ITransaction__Commit(
                            this.DangerousGetHandle(),
                            fRetaining ? 1 : 0,
                            XACTTC.XACTTC_SYNC,
                            0u);
                        switch (rc)
                        {
                            case HResultCode.XACT_E_CANTRETAIN: Helper__WasCompleted(); break;
                            case HResultCode.XACT_E_NOTRANSACTION: Helper__WasCompleted(); break;
                            case HResultCode.XACT_E_CONNECTION_DOWN: Helper__WasCompleted(); break;
                            default:
                                if (rc.succeeded() && (fRetaining == false))
                                    Helper__WasCompleted();
                                break;
                        }
                    }
                    finally { call_ctx.EvAfterCall(rc); }
                }
            }
            finally { if (tkn) this.DangerousRelease(); }
            return rc;
        }
        // --//
        // --//
        public HResultCode Abort(t_com_call_ctx call_ctx, Boolean fRetaining, Boolean fAsync)
        {
            // Passes no abort reason. A non-retaining abort marks the node completed whatever the
            // HRESULT; a retaining abort does so only on XACT_E_CANTRETAIN or
            // XACT_E_NOTRANSACTION.
            Boolean tkn = false;
            HResultCode rc = HResultCode.E_UNEXPECTED;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                this.DangerousAddRef(ref tkn);
                RuntimeHelpers.PrepareConstrainedRegions();
                try { }
                finally
                {
                    call_ctx.EvBeforeCall();
                    try
                    {
                        rc = m_ITransaction__Abort(
                            this.DangerousGetHandle(),
                            IntPtr.Zero,
                            fRetaining ? 1 : 0,
                            fAsync ? 1 : 0);
                        if (fRetaining == false)
                        {
                            Helper__WasCompleted();
                        }
                        else
                        {
                            switch (rc)
                            {
                                case HResultCode.XACT_E_CANTRETAIN: Helper__WasCompleted(); break;
                                case HResultCode.XACT_E_NOTRANSACTION: Helper__WasCompleted(); break;
                            }
                        }
                    }
                    finally { call_ctx.EvAfterCall(rc); }
                }
            }
            finally { if (tkn) this.DangerousRelease(); }
            return rc;
        }
        /// <summary>
        /// An active node is aborted, non-retaining and synchronous, with its HRESULT ignored and
        /// any COM error info cleared. A node that was never marked active is released without an
        /// abort. The delegates and the provider are dropped before the base release.
        /// </summary>
        protected override Boolean ReleaseHandle()
        {
            if (IsActive)
            {
                try { m_ITransaction__Abort(handle, IntPtr.Zero, 0, 0); }
                finally { ErrorInfoUtils.ClearErrorInfo(m_ComApiProvider); }

                Helper__WasCompleted();
            }

            m_ITransaction__Commit = null;
            m_ITransaction__Abort = null;
            m_ComApiProvider = null;

            return base.ReleaseHandle();
        }

        #region Helper methods
        private void Helper__WasCompleted()
        {
            System.Threading.Interlocked.Exchange(ref m_State, c_state__completed);
        }
        #endregion Helper methods
    }
}
