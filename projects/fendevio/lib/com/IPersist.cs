/*
 * Obtains an IPersist interface from another COM component by calling QueryInterface through that
 * component's vtable. Only GetClassID is bound, as a delegate to slot 3 of the returned interface.
 * The component is AddRef'ed for the duration of the QueryInterface call. Each native call is made
 * inside a finally block so it cannot be cut off halfway. The delegate is cleared when the handle
 * is released.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.com{

/// <summary>
/// Wrapper over one IPersist reference, obtained from another component by FromComponent.
/// </summary>
public sealed class IPersist
   : t_com_ptr_wrapper
{
   #region Types
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IPersist__GetClassID
   (
      [In] IntPtr pThis,
      out Guid pClassID
   );

   /// <summary>
   /// The out parameter is typed as the wrapper itself, so the marshaler stores the returned
   /// interface pointer directly in a new IPersist instance.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IPersist ppInterface
   );
   #endregion

   #region fields
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   /// <summary>
   /// IUnknown takes slots 0 to 2 (QueryInterface, AddRef, Release), so IPersist::GetClassID is
   /// slot 3.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_GetClassID = 3;
   private IPersist__GetClassID? m_IPersist__GetClassID;
   #endregion

   /// <summary>
   /// Private, so instances come only from FromComponent and from the marshaler filling the
   /// QueryInterface out parameter.
   /// </summary>
   private
   IPersist
   (
   )
   {}

   #region methods

   /// <summary>
   /// A failed HRESULT or invalid handle leaves GetClassID unbound, so the caller must test
   /// outErrorCode first.
   /// </summary>
   public
   static
   IPersist
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IPersist? pPersist = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // Keeps the component's handle from being released while its raw pointer is used
            // below. DangerousRelease runs only if the AddRef actually took place.
            Component.DangerousAddRef(ref addRefed);
            t_com_vtbl_binder ComBinder = new (Component);
            var ifQueryInterface = ComBinder.BindToMethod<IUnknown__QueryInterface>
            (
               InterfaceMethodIdx_QueryInterface
            );
            RuntimeHelpers.PrepareConstrainedRegions();
            try {}
            finally
            {
               // Making the call inside a finally block keeps an asynchronous abort from landing
               // between the return and the out parameter being stored, which could otherwise lose
               // an interface reference.
               hresult = ifQueryInterface(Component.DangerousGetHandle()
               , StdComIID.IID_IPersist, out pPersist);
            }
         }
         finally
         {
            if (addRefed)
            {
              Component.DangerousRelease();
            }
         }
         if
         (
            (false == hresult.failed()) &&
            (false == pPersist.IsInvalid)
         )
         {
            // Binding uses the vtable of the new interface pointer, not the component's.
            t_com_vtbl_binder vTblBind = new (pPersist);
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_GetClassID
               , out pPersist.m_IPersist__GetClassID
            );
         }
      }
      catch
      {
         // The wrapper may already hold the reference returned by QueryInterface, so it goes to
         // DisposeUtils.Exec before the exception is rethrown.
         DisposeUtils.Exec(pPersist);
         throw;
      }
      outErrorCode = hresult;
      return pPersist!;
   }

   public
   HResultCode
   GetClassID
   (
      t_com_call_ctx call_ctx,
      out Guid ClassID
   )
   {
      ClassID = Guid.Empty;
      Boolean addRefed = false;
      // If the delegate throws, EvAfterCall receives E_UNEXPECTED rather than a success code.
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         this.DangerousAddRef(ref addRefed);
         RuntimeHelpers.PrepareConstrainedRegions();
         try {}
         finally
         {
            // EvBeforeCall and EvAfterCall bracket the native call, and EvAfterCall runs even if
            // the call throws.
            call_ctx.EvBeforeCall();
            try
            {
               hresult = this.m_IPersist__GetClassID!(this.DangerousGetHandle(), out ClassID);
            }
            finally
            {
               call_ctx.EvAfterCall(hresult);
            }
         }
      }
      finally
      {
         if (addRefed)
         {
           this.DangerousRelease();
         }
      }
      return hresult;
   }

   protected
   override
   Boolean
   ReleaseHandle
   (
   )
   {
      // The delegate points into this interface's vtable, so it is dropped before
      // base.ReleaseHandle releases the reference.
      this.m_IPersist__GetClassID = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
