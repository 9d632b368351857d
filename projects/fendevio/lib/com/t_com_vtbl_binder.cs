using System ;
using System.Runtime.InteropServices ;

using fendevio.lib.structure ;

namespace fendevio.lib.com
{
  /// <summary>
  /// Binds COM object method with corresponding delegate.
  /// </summary>
  public struct t_com_vtbl_binder
  {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pComObj">
    /// Pointer to COM interface.
    /// </param>
    public t_com_vtbl_binder( IntPtr pComObj)
    {
      // The first pointer-sized word of a COM interface is its vtable address. pComObj is not
      // checked and must be a valid, nonzero interface pointer.
      m_vtbl = Marshal.ReadIntPtr( pComObj) ;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="com_ptr">
    /// Pointer to COM interface.
    /// </param>
    public t_com_vtbl_binder( t_com_ptr_wrapper com_ptr)
    {
      // DangerousGetHandle takes no reference, so com_ptr must stay alive and valid while the
      // binder is used. A null com_ptr throws.
      m_vtbl = Marshal.ReadIntPtr( com_ptr.DangerousGetHandle()) ;
    }
    
    /// <summary>
    /// Binds COM object method with corresponding delegate.
    /// </summary>
    /// <param name="index">
    /// Method index.
    /// </param>
    /// <param name="DelegateType">
    /// Type of return value.
    /// </param>
    /// <returns>
    /// Delegate corresponding to COM object method.
    /// Never returns <code>null</code>.
    /// </returns>
    public Delegate BindToMethod( uint index, Type DelegateType)
    {
      // The slot offset is index times the pointer size; for example, index 3 on a 64-bit process
      // reads offset 24. The index is not checked against the vtable length. The bound function
      // expects the interface pointer as its first argument.
      return Marshal.GetDelegateForFunctionPointer( Marshal.ReadIntPtr(m_vtbl, (int)index*IntPtr.Size), DelegateType) ;
    }

    /// <summary>
    /// Binds COM object method with corresponding delegate.
    /// </summary>
    /// <typeparam name="TDelegate">
    /// Return value type
    /// </typeparam>
    /// <param name="index">
    /// Method index.
    /// </param>
    /// <returns>
    /// Delegate corresponding to COM object method.
    /// Never returns <code>null</code>.
    /// </returns>
    public TDelegate BindToMethod<TDelegate>( uint index)
    {
      // The cast goes through object because C# cannot cast Delegate directly to an unconstrained
      // type parameter. A type that is not a delegate fails earlier, in
      // GetDelegateForFunctionPointer.
      return (TDelegate)(object)BindToMethod( index, typeof(TDelegate)) ;
    }

    /// <summary>
    /// Binds COM object method with corresponding delegate.
    /// </summary>
    /// <typeparam name="TDelegate">
    /// Return value type
    /// </typeparam>
    /// <param name="index">
    /// Method index.
    /// </param>
    /// <param name="Delegate">
    /// Receives the delegate.
    /// </param>
    public void BindToMethod<TDelegate>( uint index, out TDelegate Delegate)
    {
      Delegate = (TDelegate)(object)BindToMethod( index, typeof(TDelegate)) ;
    }

    private IntPtr m_vtbl ;
  } ;
}
