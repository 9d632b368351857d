#region Using Directives
using System ;
using System.Runtime.CompilerServices ;
using System.Runtime.InteropServices ;
using System.Threading ;


using fendevio.lib.structure ;
using uint32 = System.UInt32 ;
#endregion

namespace fendevio.lib.com
{
  /// <summary>
  /// Wrapper for COM pointer.
  /// </summary>
  /// <remarks>
  /// This is a SafeHandle class.
  /// </remarks>
  public class t_com_ptr_wrapper : SafeHandle
  {
    #region Construction
    /// <summary>
    /// Constructor
    /// </summary>
    public t_com_ptr_wrapper() : base( IntPtr.Zero, true) { }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="ptr">
    /// COM interface pointer.
    /// </param>
    public t_com_ptr_wrapper( System.IntPtr ptr) : base( IntPtr.Zero, true)
    {
      // The wrapper AddRefs and owns its own reference. The caller still owns the reference it
      // passed in and must release it.
      ConstructorCode_SetComPointer( ptr) ;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="x">
    /// Other com pointer.
    /// </param>
    public t_com_ptr_wrapper( t_com_ptr_wrapper x) : base( IntPtr.Zero, true)
    {
      if( x == null)
      {
        return ;
      }

      bool add_ref_was_successful = false ;
      RuntimeHelpers.PrepareConstrainedRegions() ;
      try
      {
        // Pins x so that its handle cannot be released while it is copied.
        x.DangerousAddRef( ref add_ref_was_successful) ;

        ConstructorCode_SetComPointer( x.handle) ;
      }
      finally
      {
        if( add_ref_was_successful)
        {
          x.DangerousRelease() ;
        }
      }
    }

    /// <summary>
    /// Special constructor code, sets  com pointer.
    /// </summary>
    /// <param name="pComObject">
    /// COM interface pointer.
    /// </param>
    protected void ConstructorCode_SetComPointer( System.IntPtr pComObject)
    {
      // A zero pointer leaves the wrapper invalid, and no AddRef is made.
      if( pComObject == IntPtr.Zero)
      {
        return ;
      }

      // AddRef and the store both run in a constrained finally, so an abort cannot leave a counted
      // reference that no handle holds.
      RuntimeHelpers.PrepareConstrainedRegions() ;
      try { }
      finally
      {
        Marshal.AddRef( pComObject) ;
        handle = pComObject ;
      }
    }
    #endregion

    #region SafeHandle
    /// <summary>
    /// Valid/Invalid status. See SafeHandle.
    /// </summary>
    public override bool IsInvalid
    {
      get
      {
        // Zero is the only invalid value, matching the IntPtr.Zero given to the base constructor.
        return this.handle == System.IntPtr.Zero ;
      }
    }

    /// <summary>
    /// Release handle. See SafeHandle.
    /// </summary>
    /// <returns>
    /// true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false.
    /// In this case, it generates a releaseHandleFailed MDA Managed Debugging Assistant.
    /// </returns>
    protected override bool ReleaseHandle()
    {
      // The field is zeroed before Release, so it never holds a released pointer. The count
      // returned by Release is ignored, and the method always reports success.
      System.IntPtr pCom = Interlocked.Exchange( ref this.handle, System.IntPtr.Zero) ;
      if( pCom != System.IntPtr.Zero)
      {
        Marshal.Release( pCom) ;
      }

      return true ;
    }
    #endregion
  } ;
}
