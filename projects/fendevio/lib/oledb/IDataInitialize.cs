/*
 * Wraps the OLE DB IDataInitialize interface so managed code can create data source objects from
 * an initialization string or a provider class ID, and can read an initialization string back from
 * a data source. FromComponent obtains the interface by QueryInterface on an existing COM wrapper.
 * It then binds three of the vtable slots (GetDataSource, GetInitializationString and
 * CreateDBInstance) to delegates kept on the new wrapper. Every public method holds a reference on
 * the handle during the native call and reports the HRESULT to call_ctx. GetInitializationString
 * also returns the HRESULT, while the two creating methods return only the new pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using fendevio.lib.com;
using fendevio.lib.com.HResultCode_Extensions;

namespace fendevio.lib.oledb{

public sealed class IDataInitialize
   : t_com_ptr_wrapper
{
   #region Types

   /// <summary>
   /// ppDataSource is passed by ref, so the value the caller starts with goes in and whatever the
   /// provider writes comes back through the same variable.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode
   IDataInitialize__GetDataSource
   (
      [In] IntPtr pThis,
      [In] IntPtr pUnkOuter,
      [In] UInt32 dwClsCtx,
      [MarshalAs(UnmanagedType.LPWStr)] [In] String pwszInitializationString,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      [Out] [In] ref t_com_ptr ppDataSource
   );

   /// <summary>
   /// fIncludePassword is a single byte, with 1 for true and 0 for false, and the data source is
   /// marshalled as a wrapper rather than a raw pointer.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode
   IDataInitialize__GetInitializationString
   (
      [In] IntPtr pThis,
      [In] t_com_ptr_wrapper pDataSource,
      [In] Byte fIncludePassword,
      [MarshalAs(UnmanagedType.LPWStr)] out String ppwszInitString
   );

   /// <summary>
   /// pwszReserved is a raw pointer so that a null value can be passed for it.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode
   IDataInitialize__CreateDBInstance
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid clsidProvider,
      [In] IntPtr pUnkOuter,
      [In] UInt32 dwClsCtx,
      [In] IntPtr pwszReserved,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out t_com_ptr ppDataSource
   );

   /// <summary>
   /// Declaring the out parameter as IDataInitialize lets the marshaller wrap the returned
   /// interface pointer in this class directly.
   /// </summary>
   [SuppressUnmanagedCodeSecurity]
   private delegate HResultCode
   IUnknown__QueryInterface
   (
      [In] IntPtr pThis,
      [MarshalAs(UnmanagedType.LPStruct)] [In] Guid riid,
      out IDataInitialize ppInterface
   );

   #endregion

   #region fields

   /// <summary>
   /// After IUnknown's slots 0 to 2 come the interface's own methods in order. Only slots 3 to 5
   /// get delegates, so CreateDBInstanceEx, LoadStringFromStorage and WriteStringToStorage cannot
   /// be called through this wrapper.
   /// </summary>
   private const UInt32 InterfaceMethodIdx_QueryInterface = 0;
   private const UInt32 InterfaceMethodIdx_AddRef = 1;
   private const UInt32 InterfaceMethodIdx_Release = 2;
   private const UInt32 InterfaceMethodIdx_GetDataSource = 3;
   private const UInt32 InterfaceMethodIdx_GetInitializationString = 4;
   private const UInt32 InterfaceMethodIdx_CreateDBInstance = 5;
   private const UInt32 InterfaceMethodIdx_CreateDBInstanceEx = 6;
   private const UInt32 InterfaceMethodIdx_LoadStringFromStorage = 7;
   private const UInt32 InterfaceMethodIdx_WriteStringToStorage = 8;
   private IDataInitialize__GetDataSource? m_IDataInitialize__GetDataSource;
   private IDataInitialize__GetInitializationString?
   m_IDataInitialize__GetInitializationString;
   private IDataInitialize__CreateDBInstance? m_IDataInitialize__CreateDBInstance;

   #endregion

   /// <summary>
   /// Private, so instances arise only from FromComponent or from marshalling the QueryInterface
   /// result.
   /// </summary>
   private
   IDataInitialize
   (
   )
   {}

   #region methods

   public
   static
   IDataInitialize
   FromComponent
   (
      t_com_ptr_wrapper Component
      , out HResultCode outErrorCode
   )
   {
      HResultCode hresult = HResultCode.S_OK;
      IDataInitialize? pInitObject = null;

      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
         Boolean addRefed = false;
         RuntimeHelpers.PrepareConstrainedRegions();
         try
         {
            // The reference prevents Component from being released while its QueryInterface slot
            // is bound and called; addRefed records whether the finally has one to return.
            Component.DangerousAddRef(ref addRefed);
            t_com_vtbl_binder ComBinder = new (Component);
            var ifQueryInterface = ComBinder.BindToMethod<IUnknown__QueryInterface>
            (
               InterfaceMethodIdx_QueryInterface
            );
            RuntimeHelpers.PrepareConstrainedRegions();
            // The call sits in the finally of an empty try, the constrained-execution pattern that
            // keeps an asynchronous abort from landing between the call and the store of
            // pInitObject.
            try {}
            finally
            {
               hresult = ifQueryInterface(Component.DangerousGetHandle()
                  , StdOleDbIID.IID_IDataInitialize, out pInitObject);
            }
         }
         finally
         {
            if (addRefed)
            {
              Component.DangerousRelease();
            }
         }
         // Delegates are bound only after a successful HRESULT with a valid pointer; on failure
         // they stay null and the caller must rely on outErrorCode.
         if
         (
            (false == hresult.failed()) &&
            (false == pInitObject.IsInvalid)
         )
         {
            t_com_vtbl_binder vTblBind = new (pInitObject);
            vTblBind.BindToMethod(InterfaceMethodIdx_GetDataSource
               , out pInitObject.m_IDataInitialize__GetDataSource);
            vTblBind.BindToMethod(InterfaceMethodIdx_GetInitializationString
               , out pInitObject.m_IDataInitialize__GetInitializationString);
            vTblBind.BindToMethod(InterfaceMethodIdx_CreateDBInstance
               , out pInitObject.m_IDataInitialize__CreateDBInstance);
         }
      }
      catch
      {
         // A failure before QueryInterface leaves pInitObject null, hence the check; otherwise the
         // partial wrapper is disposed before rethrowing.
         if (null != pInitObject)
         {
            pInitObject.Dispose();
         }
         throw;
      }
      outErrorCode = hresult;
      return pInitObject!;
   }

   public
   t_com_ptr
   GetDataSource
   (
      t_com_call_ctx call_ctx
      , ClsCtxCode clsctx
      , String pwszInitializationString
   )
   {
      Boolean addRefed = false;
      HResultCode hresult = HResultCode.E_UNEXPECTED;
      // Starts as a freshly constructed t_com_ptr because the native call receives it by ref
      // rather than as a pure out value.
      t_com_ptr ppDataSource = new ();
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
               // The ClsCtxCode flags are cast to their 32-bit native form, no outer object is
               // passed, and IUnknown is requested; the HRESULT reaches only call_ctx.
               hresult = this.m_IDataInitialize__GetDataSource!(this.DangerousGetHandle()
                  , IntPtr.Zero, (UInt32)clsctx, pwszInitializationString
                  , StdComIID.IID_IUnknown, ref ppDataSource);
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
      return ppDataSource;
   }

   public
   HResultCode
   GetInitializationString
   (
      t_com_call_ctx call_ctx
      , t_com_ptr_wrapper pDataSource
      , Boolean fIncludePassword
      , out String ppwszInitString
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
               // The Boolean becomes 1 or 0 for the native byte parameter; ppwszInitString is
               // filled by string marshalling and the HRESULT is returned.
               hresult = this.m_IDataInitialize__GetInitializationString!(this.DangerousGetHandle()
                  , pDataSource, fIncludePassword ? (Byte)1 : (Byte)0, out ppwszInitString);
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
   t_com_ptr
   CreateDBInstance
   (
      t_com_call_ctx call_ctx
      , Guid clsidProvider
      , ClsCtxCode clsctx
   )
   {
      t_com_ptr ppDataSource = default;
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
               // Uses clsidProvider to pick the provider; no outer object and a null reserved
               // pointer are passed, IUnknown is requested, and the HRESULT goes only to call_ctx.
               hresult = this.m_IDataInitialize__CreateDBInstance!(this.DangerousGetHandle(), clsidProvider
               , IntPtr.Zero, (UInt32)clsctx, IntPtr.Zero, StdComIID.IID_IUnknown
               , out ppDataSource);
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
      return ppDataSource;
   }

   protected
   override
   Boolean
   ReleaseHandle
   (
   )
   {
      // Clearing the delegates before the base release means that any later call fails with
      // NullReferenceException instead of reaching a released object.
      m_IDataInitialize__GetDataSource = null;
      m_IDataInitialize__GetInitializationString = null;
      m_IDataInitialize__CreateDBInstance = null;
      return base.ReleaseHandle();
   }
   #endregion
}

}
