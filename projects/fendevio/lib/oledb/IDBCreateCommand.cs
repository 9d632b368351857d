/*
 * Wraps a native OLE DB IDBCreateCommand pointer so managed code can call its CreateCommand
 * method. FromComponent asks an existing COM object for the interface through QueryInterface. It
 * then binds the CreateCommand vtable slot to a delegate stored on the new wrapper. CreateCommand
 * calls through that delegate while holding a reference on the handle, with the call wrapped in
 * the caller's call_ctx events. ReleaseHandle clears the delegate before the base class lets go of
 * the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.oledb{

public sealed class IDBCreateCommand
   : t_com_ptr_wrapper
{
   #region Types
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IDBCreateCommand__CreateCommand
   (
      [In] IntPtr pThis,
      [In] IntPtr pUnkOuter,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out t_com_ptr ppCommand
   );

   /// <summary>
   /// The out parameter is typed as this wrapper class, so the marshaller itself wraps the pointer
   /// that QueryInterface hands back.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IDBCreateCommand ppInterface
   );
   #endregion

   #region fields
   /// <summary>
   /// Slots 0 to 2 of every COM vtable belong to IUnknown, which puts the interface's first own
   /// method, CreateCommand, at slot 3.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   private const UInt32 InterfaceMethodIdx_AddRef = 1;
   private const UInt32 InterfaceMethodIdx_Release = 2;
   private const UInt32 InterfaceMethodIdx_CreateCommand = 3;
   private IDBCreateCommand__CreateCommand? m_IDBCreateCommand__CreateCommand;
   #endregion

   private
   IDBCreateCommand
   (
   )
   {}

   #region methods

   public
   static
   IDBCreateCommand
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IDBCreateCommand? pCreateCommand = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // Holding a reference keeps Component's pointer alive while its vtable is read and
            // called; addRefed tells the finally whether there is a reference to drop.
            Component.DangerousAddRef(ref addRefed);
            t_com_vtbl_binder ComBinder = new (Component);
            var ifQueryInterface = ComBinder.BindToMethod<IUnknown__QueryInterface>
            (
               InterfaceMethodIdx_QueryInterface
            );
            RuntimeHelpers.PrepareConstrainedRegions();
            // The native call runs in the finally of an empty try, the constrained-execution
            // pattern that keeps an asynchronous abort from splitting the call from the store of
            // its out wrapper.
            try {}
            finally
            {
               hresult = ifQueryInterface(Component.DangerousGetHandle()
               , StdOleDbIID.IID_IDBCreateCommand, out pCreateCommand);
            }
         }
         finally
         {
            if (addRefed)
            {
              Component.DangerousRelease();
            }
         }
         // The slot is bound only when QueryInterface succeeded and gave back a valid pointer;
         // otherwise the delegate stays null, so callers must check outErrorCode.
         if
         (
            (false == hresult.failed()) &&
            (false == pCreateCommand.IsInvalid)
         )
         {
            t_com_vtbl_binder vTblBind = new (pCreateCommand);
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_CreateCommand
               , out pCreateCommand.m_IDBCreateCommand__CreateCommand
            );
         }
      }
      catch
      {
         // Disposes the partly built wrapper so an acquired interface pointer is not left held,
         // then rethrows.
         DisposeUtils.Exec(pCreateCommand);
         throw;
      }
      outErrorCode = hresult;
      return pCreateCommand!;
   }

   public
   t_com_ptr
   CreateCommand
   (
      t_com_call_ctx call_ctx
   )
   {
      t_com_ptr ppCommand = default;
      Boolean addRefed = false;
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         this.DangerousAddRef(ref addRefed);
         RuntimeHelpers.PrepareConstrainedRegions();
         try {}
         finally
         {
            call_ctx.EvBeforeCall();
            try
            {
               // Passes no outer object and asks for IUnknown; the HRESULT is not returned and
               // reaches the caller only through call_ctx.EvAfterCall.
               hresult = this.m_IDBCreateCommand__CreateCommand!(this.DangerousGetHandle()
               , IntPtr.Zero, StdComIID.IID_IUnknown
               , out ppCommand);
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
      return ppCommand;
   }

   protected
   override
   Boolean
   ReleaseHandle
   (
   )
   {
      // Clearing the delegate first stops calls into a released object; CreateCommand afterwards
      // throws NullReferenceException on the null delegate.
      this.m_IDBCreateCommand__CreateCommand = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
