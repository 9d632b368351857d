using System;
using System.Runtime.InteropServices;
using System.Threading;

using fendevio.lib.structure;

namespace fendevio.lib.win32 {
  /// <summary>
  /// Реализует операции для работы с памятью процесса
  /// </summary>
  public static class MemoryUtils {
    /// <summary>
    /// Holds the heap handle together with the error from fetching it, so the failure can be
    /// reported at first use instead of during type initialization.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct tag_process_heap {
      public IntPtr handle;
      public SystemErrorCode err_code;
    } //private struct tag_process_heap

    /// <summary>
    /// Every block from AllocMemory starts zero-filled.
    /// </summary>
    private const uint c_HEAP_ZERO_MEMORY = 0x00000008;

    private const uint c_HEAP_FREE_NO_FLAGS = 0;

    /// <summary>
    /// Computed once per process; a missing heap is raised later by GetProcessHeap on each use.
    /// </summary>
    static readonly tag_process_heap sm_ProcessHeapData = CreateProcessHeapData();
    
    /// <summary>
    /// Метод выделения памяти из кучи, с которой работает данный процесс
    /// </summary>
    public static IntPtr AllocMemory( UIntPtr sz ) {
      // Zero size returns IntPtr.Zero without calling HeapAlloc, matching MemoryBuffer's treatment
      // of zero as "no block".
      if ( sz == UIntPtr.Zero )
        return IntPtr.Zero;

      IntPtr mem_ptr = NativeFunctions.HeapAlloc( GetProcessHeap(), c_HEAP_ZERO_MEMORY, sz );
      if ( mem_ptr != IntPtr.Zero ) {
        // Counts live blocks. FreeMemory decrements it after HeapFree.
        Interlocked.Increment( ref sm_stat_cur_memory_block_count );

        return mem_ptr;
      }

      // Read right after HeapAlloc, before any other call can overwrite the last error.
      var err_code = NativeFunctions.GetLastError();

      if ( err_code == SystemErrorCode.ERROR_OUTOFMEMORY )
        // максимально быстро и жестко выходим из программы при отсутствии памяти, что бы избежать дальнейшего зависания системы
        throw new OutOfMemoryException();

      //!!! сначала исключения, имеющие более частную форму, затем - более общую
      t_win32_error err = new t_win32_error(
        err_code,
        win32_err_msg_id.cant_alloc_memory_block_1
      );

      // The requested size is the argument of the cant_alloc_memory_block_1 message.
      err.push( sz );

      err.raise();
      return IntPtr.Zero;
    } // public static IntPtr AllocMemory( UIntPtr sz )

    //------

    public static IntPtr AllocMemory( uint sz ) {
      // The uint widens to UIntPtr without loss on both 32-bit and 64-bit processes.
      return MemoryUtils.AllocMemory( (UIntPtr)sz );
    } // public static IntPtr AllocMemory( uint sz )

    //------

    /// <summary>
    /// Метод освобождения ранее выделенной памяти
    /// </summary>
    public static void FreeMemory( IntPtr ptr ) {
      // A null pointer is ignored, so freeing the result of a zero-size allocation does nothing.
      if ( ptr == IntPtr.Zero )
        return;

      // HeapFree returns zero on failure.
      if ( NativeFunctions.HeapFree( GetProcessHeap(), c_HEAP_FREE_NO_FLAGS, ptr ) == 0 ) {
        t_win32_error err = new t_win32_error(
          NativeFunctions.GetLastError(),
          win32_err_msg_id.cant_free_memory_block_0
        );

        err.raise();
        //-----
      }

      Interlocked.Decrement( ref sm_stat_cur_memory_block_count );
      //-----
      return;
    } // public static void FreeMemory(IntPtr ptr)

    //------

    public static unsafe void MoveMemory( void* dest, void* source, UIntPtr sz ) {
      NativeFunctions.MoveMemory( dest, source, sz );
      return;
    } // public static unsafe void MoveMemory(void *dest, void *source, UIntPtr sz)

    //------
    
    public static unsafe void MoveMemory( void* dest, void* source, uint sz ) {
      NativeFunctions.MoveMemory( dest, source, UIntPtrUtils.ToUIntPtr( sz ) );
      return;
    } // public static unsafe void MoveMemory(void *dest, void *source, uint sz)

    //------

    public static void MoveMemory( IntPtr dest, IntPtr source, UIntPtr sz ) {
      NativeFunctions.MoveMemory( dest, source, sz );
      return;
    } //public static void MoveMemory(IntPtr dest, IntPtr source, UIntPtr sz)
    
    //------
    
    public static void MoveMemory( IntPtr dest, IntPtr source, uint sz ) {
      NativeFunctions.MoveMemory( dest, source, UIntPtrUtils.ToUIntPtr( sz ) );
      return;
    }


    //------

    public static unsafe void MoveMemory_ForUnicodeString( IntPtr dest, string source, UIntPtr size_in_bytes ) {
      // The size is in bytes, not characters: copying all of "abc" needs 6. A zero size skips
      // pinning the string.
      if ( size_in_bytes != UIntPtr.Zero )
        fixed ( char* lpCharArrayPtr = source )
          NativeFunctions.MoveMemory( dest.ToPointer(), lpCharArrayPtr, size_in_bytes );
    } // public static unsafe void MoveMemory_ForUnicodeString(IntPtr dest, string source, UIntPtr size_in_bytes)

    //------

    public static void ZeroMemory( IntPtr ptr, UIntPtr sz ) {
      NativeFunctions.ZeroMemory( ptr, sz );
      return;
    } // public static void ZeroMemory( IntPtr ptr, UIntPtr sz )


    //------

    public static void ZeroMemory( IntPtr ptr, uint sz ) {
      NativeFunctions.ZeroMemory( ptr, (UIntPtr)sz );
      return;
    } // public static void ZeroMemory( IntPtr ptr, uint sz )


    #region internal
    private static int sm_stat_cur_memory_block_count = 0;


    /// <summary>
    /// On every call, raises the error captured at startup if the heap handle could not be
    /// obtained.
    /// </summary>
    private static IntPtr GetProcessHeap() {
      if ( sm_ProcessHeapData.handle == IntPtr.Zero ) {
        t_win32_error err = new t_win32_error(
          sm_ProcessHeapData.err_code,
          win32_err_msg_id.cant_get_process_heap_handle_0
        );

        err.raise();
        //-----
      }

      return sm_ProcessHeapData.handle;
    }

    //------

    private static tag_process_heap CreateProcessHeapData() {
      // default leaves err_code zero until one of the branches below sets it.
      tag_process_heap result = default;
      result.handle = NativeFunctions.GetProcessHeap();

      if ( result.handle == IntPtr.Zero ) {
        result.err_code = NativeFunctions.GetLastError();
      } else {
        result.err_code = SystemErrorCode.ERROR_SUCCESS;
      }

      return result;
    } //private static tag_process_heap CreateProcessHeapData()
    #endregion internal
  } // public static class MemoryUtils
} // namespace fendevio.lib.win32
