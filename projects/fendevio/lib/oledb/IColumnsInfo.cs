/*
 * Wraps a COM pointer to the OLE DB IColumnsInfo interface and exposes GetColumnsInfo as a managed
 * call. FromComponent obtains the interface from an existing wrapped component through its
 * QueryInterface vtable slot and binds only the GetColumnsInfo slot of the result. The call pins
 * the wrapper, brackets the native call with the context's before and after events, and returns
 * the HRESULT. ReleaseHandle clears the delegate before the base class releases the pointer.
 */
using System ;
using System.Runtime.CompilerServices ;
using System.Runtime.ConstrainedExecution ;
using System.Runtime.InteropServices ;
using System.Security ;

using fendevio.lib.com ;

namespace fendevio.lib.oledb
{
    public sealed class IColumnsInfo : t_com_ptr_wrapper
    {
        /// <summary>
        /// Slots 0 to 2 belong to IUnknown. The interface methods follow from slot 3 in declaration
        /// order.
        /// </summary>
        private const uint   InterfaceMethodIdx_QueryInterface = 0 ;            // IUnknown Methods
        private const uint   InterfaceMethodIdx_AddRef = 1 ;
        private const uint   InterfaceMethodIdx_Release = 2 ;
        private const uint   InterfaceMethodIdx_GetColumnsInfo = 3 ;            // IColumnsInfo Methods
        private const uint   InterfaceMethodIdx_MapColumnIDs = 4 ;

        /// <summary>
        /// pcColumns counts the entries in the native array returned at prgInfo, and ppStringBuffer
        /// receives a separate native string buffer.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        private unsafe delegate HResultCode IColumnsInfo__GetColumnsInfo (
                                [In] nint pThis ,
                                out nuint pcColumns ,
                                out nint prgInfo ,
                                out nint ppStringBuffer
                            ) ;

        [SuppressUnmanagedCodeSecurity]
        private delegate HResultCode IUnknown__QueryInterface (
                                [In] nint pThis ,
                                [In, MarshalAs(UnmanagedType.LPStruct)]
                                    Guid riid ,
                                out IColumnsInfo ppInterface
                            ) ;

        /// <summary>
        /// Bound only when QueryInterface succeeds with a valid handle. It is null otherwise, and
        /// after ReleaseHandle.
        /// </summary>
        private IColumnsInfo__GetColumnsInfo   m_IColumnsInfo__GetColumnsInfo ;

        private IColumnsInfo ( )
        {
        }

        /// <summary>
        /// The result can be null or unbound on failure, so callers check outErrorCode first. Any
        /// exception disposes the created wrapper and then propagates.
        /// </summary>
        public static
        IColumnsInfo FromComponent ( t_com_ptr_wrapper Component ,
                                        out HResultCode outErrorCode
                                    )
        {
            outErrorCode = HResultCode.S_OK ;
            IColumnsInfo obj = null ;
            bool bAddRef = false ;

            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions ( ) ;
                try
                {
                    // The reference keeps the component's handle valid while its vtable is read
                    // and queried.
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
                    // Running the call in a finally behind an empty try keeps a thread abort from
                    // separating the native call from the assignment to obj.
                    try
                    {
                    }
                    finally
                    {
                        outErrorCode = api_from_query_interface
                                        (
                                            Component.DangerousGetHandle ( ) ,
                                            StdOleDbIID.IID_IColumnsInfo ,
                                            out obj
                                        ) ;
                    }
                }
                finally
                {
                    if (bAddRef)
                        Component.DangerousRelease ( ) ;
                }

                // Binding uses the returned pointer's own vtable, since that pointer may differ
                // from the component's.
                if (!fendevio.lib.com.HResultCode_Extensions.HResultCode_Methods.failed ( outErrorCode )  &&  !obj.IsInvalid)
                {
                    t_com_vtbl_binder   vtbl_binder =
                                            new t_com_vtbl_binder ( obj ) ;

                    vtbl_binder.BindToMethod
                                <IColumnsInfo__GetColumnsInfo>
                                (InterfaceMethodIdx_GetColumnsInfo ,
                                 out obj.m_IColumnsInfo__GetColumnsInfo) ;
                }
            }
            catch
            {
                if (obj != null)
                    obj.Dispose ( ) ; // Now it does not reference anything bad and can be finalized
                throw ;
            }

            return obj ;
        }

        /// <summary>
        /// The out pointers refer to native memory that this wrapper neither reads nor frees, so
        /// handling it is left to the caller.
        /// </summary>
        public HResultCode GetColumnsInfo ( t_com_call_ctx call_ctx ,
                                            out nuint pcColumns ,
                                            out nint prgInfo ,
                                            out nint ppStringBuffer
                                        )
        {
            bool bAddRef = false ;
            // If the native call throws, EvAfterCall sees this failure code rather than a success
            // code.
            HResultCode outErrorCode = HResultCode.E_UNEXPECTED ;
            RuntimeHelpers.PrepareConstrainedRegions ( ) ;
            try
            {
                // Pinning keeps the handle from DangerousGetHandle valid for the whole native
                // call.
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
                            = m_IColumnsInfo__GetColumnsInfo
                                (
                                    DangerousGetHandle ( ) ,
                                    out pcColumns ,
                                    out prgInfo ,
                                    out ppStringBuffer
                                ) ;
                    }
                    finally
                    {
                        // Runs even when the native call throws, so every EvBeforeCall gets a
                        // matching EvAfterCall.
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
        /// The delegate is cleared before the base release, so no call can reach the vtable of a
        /// released pointer.
        /// </summary>
        protected override bool ReleaseHandle ( )
        {
        /*
            Reset Api Dangerous Ptrs
        */
            m_IColumnsInfo__GetColumnsInfo = null ;
        /*
            Invoke Finalization of a Base Class
        */
            return  base.ReleaseHandle ( ) ;
        }
    }
}
