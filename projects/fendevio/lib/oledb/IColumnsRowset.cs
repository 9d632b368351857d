/*
 * Wraps a COM pointer to the OLE DB IColumnsRowset interface and exposes GetAvailableColumns and
 * GetColumnsRowset as managed calls. FromComponent gets the interface from a wrapped component
 * through the QueryInterface vtable slot and binds both method slots of the returned pointer. The
 * count and array that GetAvailableColumns returns have the same shape that GetColumnsRowset takes
 * as cOptColumns and rgOptColumns. Each call pins the wrapper, brackets the native call with the
 * context events, and returns the HRESULT. ReleaseHandle clears both delegates before the base
 * release.
 */
using System ;
using System.Runtime.CompilerServices ;
using System.Runtime.ConstrainedExecution ;
using System.Runtime.InteropServices ;
using System.Security ;

using fendevio.lib.com ;

namespace fendevio.lib.oledb
{
    public sealed class IColumnsRowset : t_com_ptr_wrapper
    {
        /// <summary>
        /// IUnknown occupies slots 0 to 2, so the two interface methods sit at 3 and 4 in
        /// declaration order.
        /// </summary>
        private const uint   InterfaceMethodIdx_QueryInterface = 0 ;            // IUnknown Methods
        private const uint   InterfaceMethodIdx_AddRef = 1 ;
        private const uint   InterfaceMethodIdx_Release = 2 ;
        private const uint   InterfaceMethodIdx_GetAvailableColumns = 3 ;       // IColumnsRowset Methods
        private const uint   InterfaceMethodIdx_GetColumnsRowset = 4 ;

        /// <summary>
        /// pcOptColumns counts the column IDs in the native array returned at prgOptColumns.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private unsafe delegate HResultCode IColumnsRowset__GetAvailableColumns (
                                    [In] nint pThis ,
                                    out nuint pcOptColumns ,
                                    out nint prgOptColumns
                                ) ;

        /// <summary>
        /// pUnkOuter is the controlling outer object, riid is passed by pointer, and the created
        /// rowset comes back wrapped as a t_com_ptr.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private unsafe delegate HResultCode IColumnsRowset__GetColumnsRowset (
                                    [In] nint pThis ,
                                    [In] nint pUnkOuter ,
                                    [In] nuint cOptColumns ,
                                    [In] nint rgOptColumns ,
                                    [In, MarshalAs(UnmanagedType.LPStruct)]
                                        Guid riid ,
                                    [In] uint cPropertySets ,
                                    [In] nint rgPropertySets ,
                                    out t_com_ptr ppColRowset
                                ) ;

        /// <summary>
        /// The out parameter lets the marshaler put the returned interface pointer straight into an
        /// IColumnsRowset instance.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface (
                                    [In] nint pThis ,
                                    [In, MarshalAs(UnmanagedType.LPStruct)]
                                        Guid riid ,
                                    out IColumnsRowset ppInterface
                                ) ;

        /// <summary>
        /// Both delegates are bound together, and only when QueryInterface succeeds with a valid
        /// handle. Both are null otherwise, and after ReleaseHandle.
        /// </summary>
        private IColumnsRowset__GetAvailableColumns          m_IColumnsRowset__GetAvailableColumns ;
        private IColumnsRowset__GetColumnsRowset             m_IColumnsRowset__GetColumnsRowset ;

        /// <summary>
        /// Private, so instances come only through the QueryInterface out parameter in
        /// FromComponent.
        /// </summary>
        private IColumnsRowset ( )
        {
        }

        /// <summary>
        /// The result can be null or unbound when the query fails, so callers check outErrorCode
        /// before using it.
        /// </summary>
        public static
        IColumnsRowset FromComponent ( t_com_ptr_wrapper Component ,
                                            out HResultCode outErrorCode
                                        )
        {
            outErrorCode = HResultCode.S_OK ;
            IColumnsRowset obj = null ;
            // True only after DangerousAddRef actually takes the reference, which keeps the
            // release in the finally balanced.
            bool bAddRef = false ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                    // The reference on the component keeps its handle valid while its vtable is
                    // read and QueryInterface runs.
                    Component.DangerousAddRef ( ref bAddRef ) ;
                    t_com_vtbl_binder binder = new t_com_vtbl_binder ( Component ) ;
                    IUnknown__QueryInterface api_from_query_interface =
                                binder.BindToMethod
                                <
                                    IUnknown__QueryInterface
                                >
                                ( InterfaceMethodIdx_QueryInterface
                                ) ;
                    RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                    // With the work in finally, a thread abort cannot land between the native call
                    // and the assignment to obj.
                    try
                    {
                    }
                    finally
                    {
                        outErrorCode = api_from_query_interface
                                        (
                                            Component.DangerousGetHandle ( ) ,
                                            StdOleDbIID.IID_IColumnsRowset ,
                                            out obj
                                        ) ;
                    }
                }
                finally
                {
                    if (bAddRef)
                        Component.DangerousRelease ( ) ;
                }

                // Slots are read from the returned pointer's vtable, since it may differ from the
                // component's.
                if (!fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed ( outErrorCode )  &&  !obj.IsInvalid)
                {
                    t_com_vtbl_binder   vtbl_binder =
                                            new t_com_vtbl_binder ( obj ) ;

                    vtbl_binder.BindToMethod
                                <IColumnsRowset__GetAvailableColumns>
                                (InterfaceMethodIdx_GetAvailableColumns ,
                                 out obj.m_IColumnsRowset__GetAvailableColumns) ;
                    vtbl_binder.BindToMethod
                                <IColumnsRowset__GetColumnsRowset>
                                (InterfaceMethodIdx_GetColumnsRowset ,
                                 out obj.m_IColumnsRowset__GetColumnsRowset) ;
                }
            }
            catch
            {
                // Any exception during the query or the binding disposes the created wrapper
                // before rethrowing.
                if (obj != null)
                    obj.Dispose ( ) ; // Now it does not reference anything bad and can be finalized
                throw ;
            }

            return obj ;
        }

        /// <summary>
        /// The array at prgOptColumns is native memory that this wrapper does not free, so it stays
        /// with the caller.
        /// </summary>
        public HResultCode GetAvailableColumns ( t_com_call_ctx call_ctx ,
                                                    out nuint pcOptColumns ,
                                                    out nint prgOptColumns
                                                )
        {
            bool bAddRef = false ;
            // A throwing native call leaves this value in place, so EvAfterCall reports a failure
            // rather than a success.
            HResultCode outErrorCode = HResultCode.E_UNEXPECTED ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                // Pinning keeps DangerousGetHandle valid and prevents release of the handle during
                // the native call.
                DangerousAddRef ( ref bAddRef ) ;
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                }
                finally
                {
                    // EvAfterCall in the inner finally runs even when the call throws, so the two
                    // events always pair.
                    call_ctx.EvBeforeCall ( ) ;
                    try
                    {
                        outErrorCode
                            = m_IColumnsRowset__GetAvailableColumns
                                (
                                    DangerousGetHandle ( ) ,
                                    out pcOptColumns ,
                                    out prgOptColumns
                                ) ;
                    }
                    finally
                    {
                        call_ctx.EvAfterCall ( outErrorCode ) ;
                    }
                }
            }
            finally
            {
                if (bAddRef)
                    DangerousRelease ( ) ;
            }
            return outErrorCode ;
        }

        /// <summary>
        /// Requests the rowset using cOptColumns optional column IDs from rgOptColumns and
        /// cProperties property sets from rgProperties. The caller receives the rowset's IUnknown
        /// and queries it for any specific interface.
        /// </summary>
        public HResultCode GetColumnsRowset ( t_com_call_ctx call_ctx ,
                                                nuint cOptColumns ,
                                                nint rgOptColumns ,
                                                uint cProperties ,
                                                nint rgProperties ,
                                                out t_com_ptr ppColRowset
                                            )
        {
            bool bAddRef = false ;
            HResultCode outErrorCode = HResultCode.E_UNEXPECTED ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                DangerousAddRef ( ref bAddRef ) ;
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                }
                finally
                {
                    call_ctx.EvBeforeCall ( ) ;
                    try
                    {
                        // Requesting IID_IUnknown makes ppColRowset hold the rowset's base
                        // interface rather than a particular rowset interface.
                        outErrorCode
                            = m_IColumnsRowset__GetColumnsRowset
                                (
                                    DangerousGetHandle ( ) ,
                                    IntPtr.Zero ,    // no outer IUnknown
                                    cOptColumns ,
                                    rgOptColumns ,
                                    StdComIID.IID_IUnknown ,
                                    cProperties ,
                                    rgProperties ,
                                    out ppColRowset
                                ) ;
                    }
                    finally
                    {
                        // Runs whether or not the native call throws, receiving E_UNEXPECTED in
                        // the throwing case.
                        call_ctx.EvAfterCall ( outErrorCode ) ;
                    }
                }
            }
            finally
            {
                if (bAddRef)
                    DangerousRelease ( ) ;
            }
            return outErrorCode ;
        }

        /// <summary>
        /// Both delegates are cleared before the base release, so neither can reach the vtable of a
        /// released pointer.
        /// </summary>
        protected override bool ReleaseHandle ( )
        {
        /*
            Reset Api Dangerous Ptrs
        */
            m_IColumnsRowset__GetAvailableColumns = null ;
            m_IColumnsRowset__GetColumnsRowset = null ;
        /*
            Invoke Finalization of a Base Class
        */
            return  base.ReleaseHandle ( ) ;
        }
    }
}
