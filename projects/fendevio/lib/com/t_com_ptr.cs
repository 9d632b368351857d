#region Using Directives
using System ;
using System.Runtime.CompilerServices ;
using System.Runtime.InteropServices ;

using fendevio.lib.structure ;
#endregion

namespace fendevio.lib.com
{
  /// <summary>
  /// COM pointer. Wrapper for freely working with any COM object pointer.
  /// </summary>
  public sealed class t_com_ptr : t_com_ptr_wrapper, System.ICloneable
  {
    #region Construction
    /// <summary>
    /// Constructor
    /// </summary>
    public t_com_ptr() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="ptr">
    /// COM interface pointer.
    /// </param>
    public t_com_ptr( System.IntPtr ptr) : base( ptr)
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="x">
    /// Other com pointer.
    /// </param>
    public t_com_ptr( t_com_ptr_wrapper x) : base( x)
    {
    }

    /// <summary>
    /// Create COM interface pointer from object.
    /// </summary>
    /// <param name="obj">
    /// Object.
    /// </param>
    /// <returns>
    /// COM interface pointer. It is IUnknown interface pointer.
    /// </returns>
    public static t_com_ptr CreateFromObject( object obj)
    {
      // A null object gives an empty, invalid pointer instead of throwing.
      t_com_ptr the_result = new t_com_ptr() ;
      if( obj == null)
      {
        return the_result ;
      }

      // GetIUnknownForObject returns a pointer that is already AddRef'ed. Storing it inside a
      // constrained finally keeps an asynchronous abort from landing between the call and the
      // store, which would leak that reference. ReleaseHandle releases it later.
      RuntimeHelpers.PrepareConstrainedRegions() ;
      try { }
      finally
      {
        the_result.handle = Marshal.GetIUnknownForObject( obj) ;
      }

      return the_result ;
    }

    /// <summary>
    /// Get an object pointed by this pointer.
    /// </summary>
    /// <remarks>
    ///   If there are more than one .net object, which wraps given pointer,
    /// then the same .net object will be returned.
    /// </remarks>
    /// <returns>
    /// .net object wrapping com interface pointer.
    /// If there is no .net object that wraps given pointer, then .net wrapper will be constructed.
    /// If the pointer is null, then <code>null</code> returned.
    /// </returns>
    public object GetObject()
    {
      object the_result = null ;
      bool add_ref_was_successful = false ;
      RuntimeHelpers.PrepareConstrainedRegions() ;
      try
      {
        // The extra SafeHandle reference stops a concurrent Dispose from releasing the pointer
        // while it is read. It is dropped only if it was taken.
        DangerousAddRef( ref add_ref_was_successful) ;

        if( handle != System.IntPtr.Zero)
        {
          the_result = Marshal.GetUniqueObjectForIUnknown( handle) ;
        }
      }
      finally
      {
        if( add_ref_was_successful)
        {
          DangerousRelease() ;
        }
      }

      return the_result ;
    }

    /// <summary>
    /// duplicates the COM pointer.
    /// </summary>
    /// <remarks>
    /// The dupicate pointer points to the same COM object as original pointer and can be used independently.
    /// </remarks>
    /// <returns>
    /// A new com pointer.
    /// </returns>
    public t_com_ptr Clone()
    {
      // The copy constructor AddRefs, so the clone and the original are released independently.
      return new t_com_ptr( this) ;
    }

    object System.ICloneable.Clone()
    {
      return new t_com_ptr( this) ;
    }
    #endregion
  } ;
}
