/*
 * Wraps a COM pointer to the OLE DB IAccessor interface and exposes its CreateAccessor and
 * ReleaseAccessor methods as managed calls. FromComponent asks an existing wrapped component for
 * the interface through the component's QueryInterface vtable slot. It then binds the two method
 * slots of the returned pointer into delegate fields. Each public call holds a reference on the
 * wrapper, brackets the native call with the context's before and after events, and hands back the
 * HRESULT as a value. When the handle is released, the bound delegates are cleared before the base
 * class release runs.
 */
using System ;
using System.Runtime.CompilerServices ;
using System.Runtime.ConstrainedExecution ;
using System.Runtime.InteropServices ;
using System.Security ;

using fendevio.lib.com ;

namespace fendevio.lib.oledb
{
    public sealed class IAccessor : t_com_ptr_wrapper
    {
        /// <summary>
        /// Vtable slot indexes: IUnknown fills slots 0 to 2 and the interface's own methods follow
        /// in declaration order. A wrong index would call a different native method with mismatched
        /// arguments.
        /// </summary>
        private const uint   InterfaceMethodIdx_QueryInterface = 0 ;           // IUnknown Methods
        private const uint   InterfaceMethodIdx_AddRef = 1 ;
        private const uint   InterfaceMethodIdx_Release = 2 ;
        private const uint   InterfaceMethodIdx_AddRefAccessor = 3 ;           // IAccessor Methods
        private const uint   InterfaceMethodIdx_CreateAccessor = 4 ;
        private const uint   InterfaceMethodIdx_GetBindings = 5 ;
        private const uint   InterfaceMethodIdx_ReleaseAccessor = 6 ;

        /// <summary>
        /// Native signature of slot 4. pThis is the interface pointer itself, and the binding and
        /// status arrays are raw addresses that the caller must keep valid for the duration of the
        /// call.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public unsafe delegate HResultCode IAccessor__CreateAccessor (
                        [In] nint pThis ,
                        [In] uint dwAccessorFlags ,
                        [In] nuint cBindings ,
                        [In] nint rgBindings ,
                        [In] nuint cbRowSize ,
                        out nuint phAccessor ,
                        [In] nint rgStatus
                    ) ;

        /// <summary>
        /// Native signature of slot 6. pcRefCount receives the count the provider reports after the
        /// release.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public unsafe delegate HResultCode IAccessor__ReleaseAccessor (
                        [In] nint pThis ,
                        [In] nuint hAccessor ,
                        out uint pcRefCount
                    ) ;

        /// <summary>
        /// LPStruct marshaling passes the GUID by pointer, and the out parameter lets the marshaler
        /// put the returned interface pointer straight into an IAccessor instance.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface (
                        [In] nint pThis ,
                        [In, MarshalAs(UnmanagedType.LPStruct)]
                            Guid riid ,
                        out IAccessor ppInterface
                    ) ;

        /// <summary>
        /// Bound by FromComponent only when QueryInterface succeeds with a valid handle. It is null
        /// otherwise, and again after ReleaseHandle.
        /// </summary>
        private IAccessor__CreateAccessor   m_IAccessor__CreateAccessor ;
        private IAccessor__ReleaseAccessor  m_IAccessor__ReleaseAccessor ;

        /// <summary>
        /// Private, so instances come only from the QueryInterface out parameter in FromComponent.
        /// </summary>
        private IAccessor ( )
        {
        }

        /// <summary>
        /// On failure the result can be null or have no bound methods, so callers check
        /// outErrorCode before using it. Exceptions dispose any wrapper already created and then
        /// propagate.
        /// </summary>
        public static
        IAccessor FromComponent ( t_com_ptr_wrapper Component ,
                                    out HResultCode outErrorCode
                                )
        {
            outErrorCode = HResultCode.S_OK ;
            IAccessor obj = null ;
            // DangerousAddRef sets this only once the reference is actually taken, so the finally
            // below releases exactly what was acquired.
            bool bAddRef = false ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                    // Holding a reference on the component keeps its handle valid while its vtable
                    // is read and QueryInterface runs.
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
                    // With the try empty and the work in finally, a thread abort cannot interrupt
                    // the native call, so the returned interface is not lost between the call and
                    // the assignment to obj.
                    try
                    {
                    }
                    finally
                    {
                        outErrorCode = api_from_query_interface
                                        (
                                            Component.DangerousGetHandle ( ) ,
                                            StdOleDbIID.IID_IAccessor ,
                                            out obj
                                        ) ;
                    }
                }
                finally
                {
                    if (bAddRef)
                        Component.DangerousRelease ( ) ;
                }

                // Methods are bound from the new pointer's own vtable rather than the component's,
                // because QueryInterface may return a different pointer.
                if (!fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed ( outErrorCode )  &&  !obj.IsInvalid)
                {
                    t_com_vtbl_binder   vtbl_binder =
                                            new t_com_vtbl_binder ( obj ) ;

                    vtbl_binder.BindToMethod
                                <IAccessor__CreateAccessor>
                                (InterfaceMethodIdx_CreateAccessor ,
                                 out obj.m_IAccessor__CreateAccessor) ;
                    vtbl_binder.BindToMethod
                                <IAccessor__ReleaseAccessor>
                                (InterfaceMethodIdx_ReleaseAccessor ,
                                 out obj.m_IAccessor__ReleaseAccessor) ;
                }
            }
            catch
            {
                // On any exception, whatever QueryInterface produced is disposed before the
                // rethrow, so no partly bound wrapper is handed out.
                if (obj != null)
                    obj.Dispose ( ) ; // Now it does not reference anything bad and can be finalized
                throw ;
            }

            return obj ;
        }

        /// <summary>
        /// Creates an accessor from cBindings binding records at pBindings. phAccessor receives its
        /// handle, which is later passed to ReleaseAccessor.
        /// </summary>
        public HResultCode CreateAccessor ( t_com_call_ctx call_ctx ,
                                            DBACCESSORFLAGS AccessorFlags ,
                                            nuint cBindings ,
                                            nint pBindings ,
                                            nuint cbRowSize ,
                                            out nuint phAccessor ,
                                            nint rgStatus
                                        )
        {
            bool bAddRef = false ;
            // Starts as E_UNEXPECTED so that if the native call throws, EvAfterCall still receives
            // a failure code and not S_OK.
            HResultCode outErrorCode = HResultCode.E_UNEXPECTED ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                // Pins this wrapper so that DangerousGetHandle stays valid and the handle cannot
                // be released while the native call runs.
                DangerousAddRef ( ref bAddRef ) ;
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                }
                finally
                {
                    // EvBeforeCall runs before the call and EvAfterCall runs after it even when it
                    // throws, so the context always sees matched pairs.
                    call_ctx.EvBeforeCall ( ) ;
                    try
                    {
                        outErrorCode
                            = m_IAccessor__CreateAccessor
                                (
                                    DangerousGetHandle ( ) ,
                                    (uint)AccessorFlags ,
                                    cBindings ,
                                    pBindings ,
                                    cbRowSize ,
                                    out phAccessor ,
                                    rgStatus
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
        /// Decrements the reference count of the accessor named by hAccessor, a handle previously
        /// obtained from CreateAccessor.
        /// </summary>
        public HResultCode ReleaseAccessor ( t_com_call_ctx call_ctx ,
                                            nuint hAccessor ,
                                            out uint pcRefCount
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
                        outErrorCode
                            = m_IAccessor__ReleaseAccessor
                                (
                                    DangerousGetHandle ( ) ,
                                    hAccessor ,
                                    out pcRefCount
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
        /// Returns the bound delegate itself, which bypasses the reference pinning and the call
        /// events. The caller supplies pThis and must keep this wrapper alive. The value is null
        /// before binding and after release.
        /// </summary>
        public IAccessor__CreateAccessor
        Dangerous_Get_IAccessorCreateAccessor ( )
        {
            return  m_IAccessor__CreateAccessor ;
        }

        public IAccessor__ReleaseAccessor
        Dangerous_Get_IAccessorReleaseAccessor ( )
        {
            return  m_IAccessor__ReleaseAccessor ;
        }

        /// <summary>
        /// Clears the delegates first, so nothing can reach the vtable of a pointer that the base
        /// class is about to release.
        /// </summary>
        protected override bool ReleaseHandle ( )
        {
        /*
            Reset Api Dangerous Ptrs
        */
            m_IAccessor__CreateAccessor = null ;
            m_IAccessor__ReleaseAccessor = null ;
        /*
            Invoke Finalization of a Base Class
        */
            return  base.ReleaseHandle ( ) ;
        }
    }
}
