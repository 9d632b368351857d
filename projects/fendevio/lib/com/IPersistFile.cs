/*
 * Obtains an IPersistFile interface from another COM component and exposes its Load method as a
 * bound delegate. FromComponent AddRef's the component, calls its QueryInterface through vtable
 * slot 0, and releases the component again. If the call succeeds, it binds Load from the vtable of
 * the returned interface. Load then calls that delegate while the wrapper is held by AddRef, with
 * the call context notified before and after. When the handle is released, the bound delegate is
 * cleared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.com{

/// <summary>
/// Wrapper over one IPersistFile reference, obtained from another component by FromComponent.
/// Only Load is bound.
/// </summary>
public sealed class IPersistFile
   : t_com_ptr_wrapper
{
   #region Types
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IPersistFile__Load
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPWStr)] [In] string pszFileName,
      [In] UInt32 dwMode
   );

   /// <summary>
   /// Declaring the out parameter as IPersistFile makes the marshaler wrap the returned pointer in
   /// an instance of this class.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IPersistFile ppInterface
   );
   #endregion

   #region fields
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   /// <summary>
   /// IPersist::GetClassID is slot 3, then IsDirty 4, Load 5.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_Load = 5;
   /// <summary>
   /// Stays null until FromComponent binds it after a successful QueryInterface.
   /// </summary>
   private IPersistFile__Load? m_IPersistFile__Load;
   #endregion

   /// <summary>
   /// Only the marshaler, through the QueryInterface out parameter, and FromComponent create
   /// instances.
   /// </summary>
   private
   IPersistFile
   (
   )
   {}

   #region methods

   /// <summary>
   /// A failed HRESULT or invalid handle leaves Load unbound, so the caller must test
   /// outErrorCode first.
   /// </summary>
   public
   static
   IPersistFile
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IPersistFile? pPersistFile = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // The component is AddRef'ed so its pointer stays valid during QueryInterface. The
            // flag ensures the release happens only after a successful AddRef.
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
               // The native call sits inside a finally block, so it runs to completion and its out
               // pointer is stored without being interrupted by an asynchronous abort.
               hresult = ifQueryInterface(Component.DangerousGetHandle()
               , StdComIID.IID_IPersistFile, out pPersistFile);
            }
         }
         finally
         {
            if (addRefed)
            {
              // The component's extra reference is dropped as soon as QueryInterface returns,
              // before Load is bound.
              Component.DangerousRelease();
            }
         }
         // Binding happens only when the HRESULT is a success and the returned handle is valid.
         // Otherwise the wrapper is returned unbound, together with the error code.
         if
         (
            (false == hresult.failed()) &&
            (false == pPersistFile.IsInvalid)
         )
         {
            t_com_vtbl_binder vTblBind = new (pPersistFile);
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_Load
               , out pPersistFile.m_IPersistFile__Load
            );
         }
      }
      catch
      {
         // If binding throws, the partly built wrapper, which may hold a live reference, is handed
         // to DisposeUtils.Exec before the rethrow.
         DisposeUtils.Exec(pPersistFile);
         throw;
      }
      outErrorCode = hresult;
      return pPersistFile!;
   }

   /// <summary>
   /// Opens the file with the given storage mode; the HRESULT is returned and also passed to
   /// call_ctx.EvAfterCall.
   /// </summary>
   public
   HResultCode
   Load
   (
      t_com_call_ctx call_ctx,
      string FileName,
      StorageMode Mode
   )
   {
      Boolean addRefed = false;
      // Starting at E_UNEXPECTED means a throw from the delegate reports a failure code to
      // EvAfterCall.
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         // Holding a reference on this handle keeps the interface pointer valid across the native
         // call, even if the wrapper is released on another thread.
         this.DangerousAddRef(ref addRefed);
         RuntimeHelpers.PrepareConstrainedRegions();
         try {}
         finally
         {
            call_ctx.EvBeforeCall();
            try
            {
               // The StorageMode value is passed as its raw UInt32 bits for dwMode. The marshaler
               // passes FileName as a null-terminated UTF-16 string.
               hresult = this.m_IPersistFile__Load!(this.DangerousGetHandle(), FileName, (UInt32)Mode);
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
      // Clearing the delegate before the base class releases the reference leaves no callable
      // pointer into a vtable that may already be freed.
      this.m_IPersistFile__Load = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
