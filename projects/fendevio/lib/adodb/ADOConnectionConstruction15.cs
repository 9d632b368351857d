/*
 * Wraps the ADOConnectionConstruction15 COM interface, queried from an existing component by its
 * interface ID, and makes its get_DSO, get_Session and WrapDSOandSession entries callable from
 * managed code. FromComponent takes the component's vtable slot 0 to query the interface, and gets
 * back an instance of this SafeHandle type. It then binds slots 3 to 5 of the new vtable to
 * delegate fields. Every public call pins the handle, reports to the caller's t_com_call_ctx
 * before and after the native call, and unpins. ReleaseHandle drops the delegates and lets the
 * base class release the pointer.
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

  public sealed class ADOConnectionConstruction15: t_com_ptr_wrapper
  {
    // методы vtbl-интерфейса IUnknown
    private const uint InterfaceMethodIdx_QueryInterface = 0;
    private const uint InterfaceMethodIdx_AddRef = 1;
    private const uint InterfaceMethodIdx_Release = 2;

    // методы vtbl-интерфейса ADOConnectionConstruction15
    private const uint
      InterfaceMethodIdx_get_DSO = 3,
      InterfaceMethodIdx_get_Session = 4,
      InterfaceMethodIdx_WrapDSOandSession = 5;

    /// <summary>
    /// Not callable from outside; the marshaler builds the instance when filling the out parameter
    /// of the QueryInterface delegate.
    /// </summary>
    private ADOConnectionConstruction15() { }

    #region from_component + disposing

    /// <summary>
    /// On a failed HRESULT or an invalid handle the wrapper is still returned but its delegates are
    /// unbound, so check outErrorCode before using any method.
    /// </summary>
    public static ADOConnectionConstruction15 FromComponent( t_com_ptr_wrapper Component, out HResultCode outErrorCode )
    {
      HResultCode local_hr = HResultCode.S_OK;
      ADOConnectionConstruction15 t = null;

      //---------
      // Попытка получить указатель на интерфейс
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
        bool b_AddRef_for_c = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try {

          // The pin prevents the component from being released by another thread while
          // DangerousGetHandle's raw pointer is passed to QueryInterface; the finally unpins only
          // if the flag became true.
          Component.DangerousAddRef(ref b_AddRef_for_c);

          t_com_vtbl_binder com_vtbler = new t_com_vtbl_binder(Component);

          //---------
          // QueryInterface запрашиваемого интерфейса
          //---------
          var IUnknown__QueryInterface__Method = com_vtbler.BindToMethod<IUnknown__QueryInterface>(InterfaceMethodIdx_QueryInterface);

          // Running the query inside the finally of an empty try keeps it in a constrained region,
          // so the newly returned interface pointer cannot be lost to a thread abort before t
          // holds it.
          RuntimeHelpers.PrepareConstrainedRegions();
          try
          {}
          finally
          {
            local_hr = IUnknown__QueryInterface__Method(Component.DangerousGetHandle(), AdoDbInterfaceIDs.IID_ADOConnectionConstruction15, out t) ;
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
          // Slots are read from t's vtable; index 3 is the first entry after QueryInterface,
          // AddRef and Release.
          t_com_vtbl_binder com_vtbler = new t_com_vtbl_binder(t);

          //---------
          com_vtbler.BindToMethod<ADOConnectionConstruction15__get_DSO>( InterfaceMethodIdx_get_DSO, out t.m_ADOConnectionConstruction15__get_DSO );
          com_vtbler.BindToMethod<ADOConnectionConstruction15__get_Session>( InterfaceMethodIdx_get_Session, out t.m_ADOConnectionConstruction15__get_Session );
          com_vtbler.BindToMethod<ADOConnectionConstruction15__WrapDSOandSession>( InterfaceMethodIdx_WrapDSOandSession, out t.m_ADOConnectionConstruction15__WrapDSOandSession );
        }
      }
      catch
      {
        // Disposes any wrapper already produced, so a failure during binding does not leave its
        // pointer unreleased.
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
    /// The DSO comes from vtable slot 3; the call's HRESULT goes only to call_ctx.EvAfterCall,
    /// never back to the caller.
    /// </summary>
    public t_com_ptr GetDSO( t_com_call_ctx call_ctx )
    {
      t_com_ptr rslt = null;

      bool b_for_Invoke = false;

      //---------
      RuntimeHelpers.PrepareConstrainedRegions();
      try {
        // The pin keeps the handle alive across the native call even if the wrapper is disposed
        // concurrently.
        DangerousAddRef( ref b_for_Invoke );

        RuntimeHelpers.PrepareConstrainedRegions();
        try {
        }
        finally {
          call_ctx.EvBeforeCall();

          // A throwing delegate leaves this at E_UNEXPECTED, which EvAfterCall then receives.
          HResultCode invoke_result = HResultCode.E_UNEXPECTED;

          try {
            invoke_result = m_ADOConnectionConstruction15__get_DSO( DangerousGetHandle(), out rslt );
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
      // Mirrors GetDSO but calls vtable slot 4 for the session.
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
            invoke_result = m_ADOConnectionConstruction15__get_Session( DangerousGetHandle(), out rslt );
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
        // This handle and both arguments are pinned before their pointers are read; the finally
        // unpins in reverse order, guarded by each flag.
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

          // Adds one COM reference to each non-zero argument pointer, and nothing here releases it
          // later, whatever the result; zero pointers are forwarded unchanged.
          if ( m_pInterface_for_pDSO != IntPtr.Zero )
            Marshal.AddRef( m_pInterface_for_pDSO );
          if ( m_pInterface_for_pSession != IntPtr.Zero )
            Marshal.AddRef( m_pInterface_for_pSession );

          try {
            invoke_result = m_ADOConnectionConstruction15__WrapDSOandSession( DangerousGetHandle(), m_pInterface_for_pDSO, m_pInterface_for_pSession );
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
    /// Nulling the delegates before the base release makes a later call fail on a null delegate
    /// rather than reach a freed interface's vtable.
    /// </summary>
    protected override bool ReleaseHandle() {

      m_ADOConnectionConstruction15__get_DSO = null;
      m_ADOConnectionConstruction15__get_Session = null;
      m_ADOConnectionConstruction15__WrapDSOandSession = null;

      return base.ReleaseHandle();
    }

    #region internal interfaces' methods

    /// <summary>
    /// The marshaler turns the returned pointer into an instance of this class via the out
    /// parameter; riid is marshaled as a pointer to the Guid.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode IUnknown__QueryInterface( [In] IntPtr pThis,
                                                          [In, MarshalAs( UnmanagedType.LPStruct )] Guid riid, out ADOConnectionConstruction15 ppInterface );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction15__get_DSO( [In] IntPtr pThis, out t_com_ptr ppDSO );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction15__get_Session( [In] IntPtr pThis, out t_com_ptr ppSession );

    //------

    [System.Security.SuppressUnmanagedCodeSecurity]
    private delegate HResultCode ADOConnectionConstruction15__WrapDSOandSession( [In] IntPtr pThis, [In] IntPtr pDSO, [In] IntPtr pSession );

    #endregion


    #region method-fields
    
    /// <summary>
    /// Set only by FromComponent after QueryInterface succeeds, and cleared in ReleaseHandle.
    /// </summary>
    ADOConnectionConstruction15__get_DSO m_ADOConnectionConstruction15__get_DSO;
    
    //------
    
    ADOConnectionConstruction15__get_Session m_ADOConnectionConstruction15__get_Session;
    
    //------

    ADOConnectionConstruction15__WrapDSOandSession m_ADOConnectionConstruction15__WrapDSOandSession;

    #endregion

    #endregion
  }
}
