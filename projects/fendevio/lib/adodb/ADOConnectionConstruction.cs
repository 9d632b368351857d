/*
 * Wraps a COM interface pointer for ADO connection construction, obtained by QueryInterface on
 * another component, and exposes the interface's three vtable methods as managed calls.
 * FromComponent calls slot 0 of the component's vtable with the interface ID. It receives the new
 * pointer already wrapped in this SafeHandle type, then binds vtable slots 3, 4 and 5 to delegate
 * fields. GetDSO, GetSession and WrapDSOandSession__WithAddRef each pin the handle with
 * DangerousAddRef, bracket the native call with the caller's EvBeforeCall and EvAfterCall, and
 * then release the pin. ReleaseHandle clears the bound delegates before the base class releases
 * the pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Guid = System.Guid;

namespace fendevio.lib.adodb
{
  using fendevio.lib.com;
  using fendevio.lib.com.HResultCode_Extensions;
  using fendevio.lib.structure;

  public sealed class ADOConnectionConstruction: t_com_ptr_wrapper
  {
    // методы vtbl-интерфейса IUnknown
    private const uint InterfaceMethodIdx_QueryInterface = 0;
    private const uint InterfaceMethodIdx_AddRef = 1;
    private const uint InterfaceMethodIdx_Release = 2;

    // методы vtbl-интерфейса ADOConnectionConstruction
    private const uint
      InterfaceMethodIdx_get_DSO = 3,
      InterfaceMethodIdx_get_Session = 4,
      InterfaceMethodIdx_WrapDSOandSession = 5;

    /// <summary>
    /// Private, so callers get instances only through FromComponent, where the interop marshaler
    /// creates one for the out parameter of the QueryInterface delegate.
    /// </summary>
    private ADOConnectionConstruction() { }

    #region from_component + disposing

    /// <summary>
    /// The result is usable only when outErrorCode is not a failure and the handle is valid;
    /// otherwise its delegate fields stay unbound, and calling GetDSO, GetSession or
    /// WrapDSOandSession__WithAddRef would invoke a null delegate.
    /// </summary>
    public static ADOConnectionConstruction FromComponent( t_com_ptr_wrapper Component, out HResultCode outErrorCode )
    {
      HResultCode local_hr = HResultCode.S_OK;
      ADOConnectionConstruction t = null;

      //---------
      // Попытка получить указатель на интерфейс
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
        bool b_AddRef_for_c = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try {

          // Pins the component's handle for the QueryInterface call, so a concurrent dispose
          // cannot release the pointer read by DangerousGetHandle below; the flag records whether
          // the pin succeeded, so the finally releases only what was taken.
          Component.DangerousAddRef(ref b_AddRef_for_c);

          t_com_vtbl_binder com_vtbler = new t_com_vtbl_binder(Component);

          //---------
          // QueryInterface запрашиваемого интерфейса
          //---------
          var IUnknown__QueryInterface__Method = com_vtbler.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);

          // The empty try with the call in its finally makes the native call run in a constrained
          // region, so a thread abort cannot land between QueryInterface returning a new pointer
          // and the marshaler storing it in t.
          RuntimeHelpers.PrepareConstrainedRegions();
          try
          {}
          finally
          {
            local_hr = IUnknown__QueryInterface__Method(Component.DangerousGetHandle(), AdoDbInterfaceIDs.IID_ADOConnectionConstruction, out t) ;
          }
        }
        finally
        {
          if ( b_AddRef_for_c )
            Component.DangerousRelease();
        }

        //---------
        // Если ошибки не произошло, то связываем необходимые интерфейсные методы
        if ( !local_hr.failed() && !t.IsInvalid )
        {
          // Binds against the new interface's own vtable, not the component's; slot numbers count
          // after the three IUnknown entries, so get_DSO is slot 3.
          t_com_vtbl_binder com_vtbler = new t_com_vtbl_binder(t);

          //---------
          com_vtbler.BindToMethod<ADOConnectionConstruction__get_DSO>( InterfaceMethodIdx_get_DSO, out t.m_ADOConnectionConstruction__get_DSO );
          com_vtbler.BindToMethod<ADOConnectionConstruction__get_Session>( InterfaceMethodIdx_get_Session, out t.m_ADOConnectionConstruction__get_Session );
          com_vtbler.BindToMethod<ADOConnectionConstruction__WrapDSOandSession>( InterfaceMethodIdx_WrapDSOandSession, out t.m_ADOConnectionConstruction__WrapDSOandSession );
        }
      }
      catch
      {
        // If anything threw after t was assigned, the half-built wrapper is disposed, releasing
        // its interface pointer before the exception propagates.
        DisposeUtils.Exec(t);
        throw;
      }

      //---------
      outErrorCode = local_hr;
      return t;
    }

    #endregion

    #region methods

    /// <summary>
    /// Returns the DSO pointer from vtable slot 3 wrapped as t_com_ptr; the HRESULT is not returned
    /// but passed to call_ctx.EvAfterCall, so any error reporting depends on the context supplied.
    /// </summary>
    public t_com_ptr GetDSO( t_com_call_ctx call_ctx )
    {
      t_com_ptr rslt = null;

      bool b_for_Invoke = false;

      //---------
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
        // Keeps this handle from being released by another thread while its raw pointer is used in
        // the native call.
        DangerousAddRef( ref b_for_Invoke );

        RuntimeHelpers.PrepareConstrainedRegions();
        try {
        }
        finally {
          call_ctx.EvBeforeCall();

          // Starts as E_UNEXPECTED so that, if the delegate throws, EvAfterCall still receives a
          // failure code.
          HResultCode invoke_result = HResultCode.E_UNEXPECTED;

          try {
            invoke_result = m_ADOConnectionConstruction__get_DSO( DangerousGetHandle(), out rslt );
          }
          finally {
            call_ctx.EvAfterCall( invoke_result );
          }
        }
      }
      finally {
        if ( b_for_Invoke )
          DangerousRelease();
      }

      return rslt;
    }

    //------

    public t_com_ptr GetSession( t_com_call_ctx call_ctx )
    {
      // Same pin-and-bracket pattern as GetDSO, calling vtable slot 4.
      t_com_ptr rslt = null;

      bool b_for_Invoke = false;

      //---------
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
        DangerousAddRef( ref b_for_Invoke );

        RuntimeHelpers.PrepareConstrainedRegions();
        try {
        }
        finally {
          call_ctx.EvBeforeCall();

          HResultCode invoke_result = HResultCode.E_UNEXPECTED;

          try {
            invoke_result = m_ADOConnectionConstruction__get_Session( DangerousGetHandle(), out rslt );
          }
          finally {
            call_ctx.EvAfterCall( invoke_result );
          }
        }
      }
      finally {
        if ( b_for_Invoke )
          DangerousRelease();
      }

      return rslt;
    }

    //------

    public HResultCode WrapDSOandSession__WithAddRef( t_com_call_ctx call_ctx, t_com_ptr_wrapper pDSO, t_com_ptr_wrapper pSession ) {
      bool b_AddRef_for_this, b_AddRef_for_pDSO, b_AddRef_for_pSession;

      b_AddRef_for_this = b_AddRef_for_pDSO = b_AddRef_for_pSession = false;

      HResultCode invoke_result = HResultCode.E_UNEXPECTED;

      //-------
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        // All three SafeHandles are pinned before any raw pointer is read; the finally below
        // releases them in reverse order, each only if its own flag was set.
        DangerousAddRef( ref b_AddRef_for_this );

        SafeHandleUtils.DangerousAddRef( pDSO, ref b_AddRef_for_pDSO );
        SafeHandleUtils.DangerousAddRef( pSession, ref b_AddRef_for_pSession );

        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
        }
        finally
        {
          call_ctx.EvBeforeCall();

          //-----
          IntPtr
            m_pInterface_for_pDSO = SafeHandleUtils.DangerousGetHandle( pDSO ),
            m_pInterface_for_pSession = SafeHandleUtils.DangerousGetHandle( pSession );

          // Each non-zero pointer gets one extra COM reference before the call, and this method
          // does not release those references afterwards, on success or failure; a zero pointer is
          // passed as is, with no AddRef.
          if ( m_pInterface_for_pDSO != IntPtr.Zero )
            Marshal.AddRef( m_pInterface_for_pDSO );
          if ( m_pInterface_for_pSession != IntPtr.Zero )
            Marshal.AddRef( m_pInterface_for_pSession );

          try {
            invoke_result = m_ADOConnectionConstruction__WrapDSOandSession( DangerousGetHandle(), m_pInterface_for_pDSO, m_pInterface_for_pSession );
          }
          finally {
            call_ctx.EvAfterCall( invoke_result );
          }
        }
      }
      finally
      {
        if ( b_AddRef_for_pSession )
          pSession.DangerousRelease();

        if ( b_AddRef_for_pDSO )
          pDSO.DangerousRelease();

        if ( b_AddRef_for_this )
          DangerousRelease();
      }

      //-----
      return invoke_result;
    }

    #endregion

    #region internals

    /// <summary>
    /// Clearing the delegates first means a call made after release fails on a null delegate
    /// instead of calling through the vtable of a freed interface.
    /// </summary>
    protected override bool ReleaseHandle() {

      m_ADOConnectionConstruction__get_DSO = null;
      m_ADOConnectionConstruction__get_Session = null;
      m_ADOConnectionConstruction__WrapDSOandSession = null;

      return base.ReleaseHandle();
    }

    #region internal interfaces' methods

    /// <summary>
    /// Declaring the out parameter as this wrapper type lets the marshaler wrap the returned
    /// pointer directly in a new instance; LPStruct passes the Guid by pointer as the interface ID.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis,
                                                          [In, MarshalAs( UnmanagedType.LPStruct )] Guid riid, out ADOConnectionConstruction ppInterface );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction__get_DSO( [In] IntPtr pThis, out t_com_ptr ppDSO );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction__get_Session( [In] IntPtr pThis, out t_com_ptr ppSession );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction__WrapDSOandSession( [In] IntPtr pThis, [In] IntPtr pDSO, [In] IntPtr pSession );

    #endregion


    #region method-fields
    
    /// <summary>
    /// Bound only in FromComponent after a successful QueryInterface; null otherwise, and null
    /// again after ReleaseHandle.
    /// </summary>
    ADOConnectionConstruction__get_DSO m_ADOConnectionConstruction__get_DSO;
    
    //------
    
    ADOConnectionConstruction__get_Session m_ADOConnectionConstruction__get_Session;
    
    //------

    ADOConnectionConstruction__WrapDSOandSession m_ADOConnectionConstruction__WrapDSOandSession;

    #endregion

    #endregion
  }
}
