/*
 * Wraps a native OLE DB IDBDataSourceAdmin pointer and exposes four of its methods: creating,
 * destroying, querying creation properties of, and modifying a data source. FromComponent runs
 * QueryInterface on an existing COM wrapper, and on success binds vtable slots 3 to 6 to delegates
 * stored on the new object. Each public method follows the same pattern. It takes a reference on
 * the handle, signals call_ctx before the native call, reports the HRESULT to call_ctx afterwards,
 * releases the reference, and returns the HRESULT to the caller. Property sets travel as raw
 * counts and pointers, so their layout and lifetime are the caller's concern.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;
using fendevio.lib.structure;

namespace fendevio.lib.oledb{

public
sealed
class
IDBDataSourceAdmin
   : t_com_ptr_wrapper
{
   #region Types
   /// <summary>
   /// The property-set array is passed as a count plus a raw pointer, and the new object is
   /// returned as an untyped t_com_ptr.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IDBDataSourceAdmin__CreateDataSource
   (
      [In] IntPtr pThis,
      [In] UInt32 cPropertySets,
      [In] IntPtr rgPropertySets,
      [In] IntPtr pUnkOuter,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out t_com_ptr ppDBSession
   );

   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IDBDataSourceAdmin__DestroyDataSource
   (
      [In] IntPtr pThis
   );

   /// <summary>
   /// Every result comes back as a raw native pointer; this wrapper never frees them, so releasing
   /// prgPropertyInfoSets and ppDescBuffer falls to the caller.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IDBDataSourceAdmin__GetCreationProperties
   (
      [In] IntPtr pThis,
      [In] UInt32 cPropertyIDSets,
      [In] IntPtr rgPropertyIDSets,
      out UInt32 pcPropertyInfoSets,
      out IntPtr prgPropertyInfoSets,
      out IntPtr ppDescBuffer
   );

   private
   delegate HResultCode IDBDataSourceAdmin__ModifyDataSource
   (
      [In] IntPtr pThis,
      [In] UInt32 cPropertyIDSets,
      [In] IntPtr rgPropertyIDSets
   );

   /// <summary>
   /// The out type is this wrapper class, so interop builds the IDBDataSourceAdmin instance from
   /// the pointer QueryInterface returns.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IDBDataSourceAdmin ppInterface
   );

   #endregion

   #region fields

   /// <summary>
   /// Slots 0 to 2 are IUnknown's; the interface's own methods follow in vtable order, from
   /// CreateDataSource at 3 to ModifyDataSource at 6.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   private const UInt32 InterfaceMethodIdx_AddRef = 1;
   private const UInt32 InterfaceMethodIdx_Release = 2;
   private const UInt32 InterfaceMethodIdx_CreateDataSource = 3;
   private const UInt32 InterfaceMethodIdx_DestroyDataSource = 4;
   private const UInt32 InterfaceMethodIdx_GetCreationProperties = 5;
   private const UInt32 InterfaceMethodIdx_ModifyDataSource = 6;
   /// <summary>
   /// Each field is set only by FromComponent after a successful QueryInterface and is cleared
   /// again in ReleaseHandle.
   /// </summary>
   private IDBDataSourceAdmin__CreateDataSource? m_IDBDataSourceAdmin__CreateDataSource;
   private IDBDataSourceAdmin__DestroyDataSource? m_IDBDataSourceAdmin__DestroyDataSource;
   private IDBDataSourceAdmin__GetCreationProperties?
   m_IDBDataSourceAdmin__GetCreationProperties;
   private IDBDataSourceAdmin__ModifyDataSource? m_IDBDataSourceAdmin__ModifyDataSource;

   #endregion

   /// <summary>
   /// Private so that only FromComponent and the QueryInterface marshalling create instances.
   /// </summary>
   private
   IDBDataSourceAdmin
   (
   )
   {}

   #region methods

   public
   static
   IDBDataSourceAdmin
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IDBDataSourceAdmin? pDataSourceAdmin = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // The added reference keeps Component's native pointer alive while its vtable is read
            // and QueryInterface runs; the finally drops it only if addRefed says it was taken.
            Component.DangerousAddRef(ref addRefed);
            t_com_vtbl_binder ComBinder = new t_com_vtbl_binder(Component);
            var ifQueryInterface = ComBinder.BindToMethod<IUnknown__QueryInterface>
            (
               InterfaceMethodIdx_QueryInterface
            );
            RuntimeHelpers.PrepareConstrainedRegions();
            // Running the call inside this finally is the constrained-execution pattern that keeps
            // an asynchronous abort from separating the call from the store of pDataSourceAdmin.
            try {}
            finally
            {
               hresult = ifQueryInterface(Component.DangerousGetHandle()
                  , StdOleDbIID.IID_IDBDataSourceAdmin, out pDataSourceAdmin);
            }
         }
         finally
         {
            if (addRefed)
            {
              Component.DangerousRelease();
            }
         }
         // All four slots are bound only after a successful HRESULT with a valid pointer;
         // otherwise every delegate stays null and outErrorCode must be checked before any method
         // is called.
         if
         (
            (false == hresult.failed()) &&
            (false == pDataSourceAdmin.IsInvalid)
         )
         {
            t_com_vtbl_binder vTblBind = new (pDataSourceAdmin);
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_CreateDataSource
               , out pDataSourceAdmin.m_IDBDataSourceAdmin__CreateDataSource
            );
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_DestroyDataSource
               , out pDataSourceAdmin.m_IDBDataSourceAdmin__DestroyDataSource
            );
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_GetCreationProperties
               , out pDataSourceAdmin.m_IDBDataSourceAdmin__GetCreationProperties
            );
            vTblBind.BindToMethod
            (
               InterfaceMethodIdx_ModifyDataSource
               , out pDataSourceAdmin.m_IDBDataSourceAdmin__ModifyDataSource
            );
         }
      }
      catch
      {
         // Releases the partly built wrapper, whatever binding step failed, then rethrows the
         // original exception.
         DisposeUtils.Exec(pDataSourceAdmin);
         throw;
      }
      outErrorCode = hresult;
      return pDataSourceAdmin!;
   }

   public
   HResultCode
   CreateDataSource
   (
      t_com_call_ctx call_ctx
      , UInt32 cPropertySets
      , IntPtr rgPropertySets
      , out t_com_ptr ppDBSession
   )
   {
      // Preset to E_UNEXPECTED, so if the delegate throws, EvAfterCall reports a failure rather
      // than a success.
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      Boolean addRefed = false;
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
               // rgPropertySets must point to cPropertySets native property-set structures for the
               // whole call. No outer object is given, and IUnknown is requested for ppDBSession.
               hresult = this.m_IDBDataSourceAdmin__CreateDataSource!(this.DangerousGetHandle()
                  , cPropertySets, rgPropertySets, IntPtr.Zero
                  , StdComIID.IID_IUnknown, out ppDBSession);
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

   public
   HResultCode
   DestroyDataSource
   (
      t_com_call_ctx call_ctx
   )
   {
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
               // Takes only the interface pointer; the HRESULT goes to call_ctx and is also
               // returned.
               hresult = this.m_IDBDataSourceAdmin__DestroyDataSource!(this.DangerousGetHandle());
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

   public
   HResultCode
   GetCreationProperties
   (
      t_com_call_ctx call_ctx
      , UInt32 cPropertyIDSets
      , IntPtr rgPropertyIDSets
      , out UInt32 pcPropertyInfoSets
      , out IntPtr prgPropertyInfoSets
      , out IntPtr ppDescBuffer
   )
   {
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
               // The three out values are whatever the native method writes; the caller should
               // read them only after checking the returned HRESULT.
               hresult = this.m_IDBDataSourceAdmin__GetCreationProperties!
               (
                  this.DangerousGetHandle()
                  , cPropertyIDSets, rgPropertyIDSets, out pcPropertyInfoSets
                  , out prgPropertyInfoSets, out ppDescBuffer
               );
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

   public
   HResultCode
   ModifyDataSource
   (
      t_com_call_ctx call_ctx
      , UInt32 cPropertySets
      , IntPtr rgPropertySets
   )
   {
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      Boolean addRefed = false;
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
               // The delegate's own parameters are named as property-ID sets; the caller's
               // cPropertySets and rgPropertySets are passed to them unchanged.
               hresult = this.m_IDBDataSourceAdmin__ModifyDataSource!
               (
                  this.DangerousGetHandle(), cPropertySets
                  , rgPropertySets
               );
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
      // All four delegates are cleared before the base release, so any later call throws
      // NullReferenceException instead of calling into a released object.
      this.m_IDBDataSourceAdmin__CreateDataSource = null;
      this.m_IDBDataSourceAdmin__DestroyDataSource = null;
      this.m_IDBDataSourceAdmin__GetCreationProperties = null;
      this.m_IDBDataSourceAdmin__ModifyDataSource = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
