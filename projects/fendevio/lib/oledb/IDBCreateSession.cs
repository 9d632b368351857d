/*
 * Wraps a native OLE DB IDBCreateSession pointer and exposes its CreateSession method.
 * FromComponent obtains the interface from another COM wrapper by QueryInterface, then binds
 * vtable slot 3 to a delegate held on the result. CreateSession invokes that delegate under a
 * temporary handle reference, with call_ctx notified before and after. ReleaseHandle nulls the
 * delegate and then defers to the base release.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.oledb{

public sealed class IDBCreateSession
   : t_com_ptr_wrapper
{
   #region Types
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IDBCreateSession__CreateSession
   (
      [In] IntPtr pThis,
      [In] IntPtr pUnkOuter,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out t_com_ptr ppDBSession
   );

   /// <summary>
   /// Returning the wrapper type directly lets interop construct the IDBCreateSession object from
   /// the raw interface pointer.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IDBCreateSession ppInterface
   );
   #endregion

   #region fields
   /// <summary>
   /// IUnknown's QueryInterface, AddRef and Release fill slots 0 to 2, so CreateSession sits at 3.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   private const UInt32 InterfaceMethodIdx_AddRef = 1;
   private const UInt32 InterfaceMethodIdx_Release = 2;
   private const UInt32 InterfaceMethodIdx_CreateSession = 3;
   private IDBCreateSession__CreateSession? m_IDBCreateSession__CreateSession;
   #endregion

   /// <summary>
   /// Kept private so instances come only from FromComponent or from the marshaller filling the
   /// QueryInterface out parameter.
   /// </summary>
   private
   IDBCreateSession
   (
   )
   {}

   #region methods

   public
   static
   IDBCreateSession
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IDBCreateSession? pCreateSession = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // The reference taken here stops Component being released mid-call; addRefed is set
            // only if it was taken, so the finally never releases one it lacks.
            Component.DangerousAddRef(ref addRefed);
            t_com_vtbl_binder ComBinder = new (Component);
            var ifQueryInterface = ComBinder.BindToMethod<IUnknown__QueryInterface>
            (
               InterfaceMethodIdx_QueryInterface
            );
            RuntimeHelpers.PrepareConstrainedRegions();
            // Placing the call in this finally is the constrained-execution pattern that keeps an
            // asynchronous abort from landing between the call and the assignment of
            // pCreateSession.
            try {}
            finally
            {
               hresult = ifQueryInterface(Component.DangerousGetHandle()
               , StdOleDbIID.IID_IDBCreateSession, out pCreateSession);
            }
         }
         finally
         {
            if (addRefed)
            {
              Component.DangerousRelease();
            }
         }
         // Binding happens only for a successful HRESULT and a valid pointer; on failure the
         // wrapper is returned unbound and outErrorCode carries the reason.
         if
         (
            (false == hresult.failed()) &&
            (false == pCreateSession.IsInvalid)
         )
         {
            t_com_vtbl_binder vTblBind = new (pCreateSession);
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_CreateSession
               , out pCreateSession.m_IDBCreateSession__CreateSession
            );
         }
      }
      catch
      {
         // Releases whatever wrapper was already created before letting the exception continue.
         DisposeUtils.Exec(pCreateSession);
         throw;
      }
      outErrorCode = hresult;
      return pCreateSession!;
   }

   public
   t_com_ptr
   CreateSession
   (
      t_com_call_ctx call_ctx
   )
   {
      t_com_ptr ppDBSession = default;
      Boolean addRefed = false;
      // Starts at E_UNEXPECTED so that if the delegate throws, EvAfterCall still receives a
      // failure code instead of a success.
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
               // No aggregating outer object is passed and IUnknown is requested; the HRESULT goes
               // only to call_ctx, not to the caller.
               hresult = this.m_IDBCreateSession__CreateSession!(this.DangerousGetHandle()
               , IntPtr.Zero, StdComIID.IID_IUnknown
               , out ppDBSession);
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
      return ppDBSession;
   }

   protected
   override
   Boolean
   ReleaseHandle
   (
   )
   {
      // Once the delegate is null, a later CreateSession throws NullReferenceException instead of
      // calling into the freed object.
      this.m_IDBCreateSession__CreateSession = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
