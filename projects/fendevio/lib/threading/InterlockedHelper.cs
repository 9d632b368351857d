/*
 * Swaps a value into a shared location atomically and returns the old value, for int, IntPtr, uint
 * and UIntPtr.
 */
using System.Threading;

namespace fendevio.lib.threading
{
	public static class InterlockedHelper
	{
    public static int Exchange(ref int location, int value)
    {
      return System.Threading.Interlocked.Exchange(ref location, value);
    }

    public static System.IntPtr Exchange(ref System.IntPtr location, System.IntPtr value)
    {
      return System.Threading.Interlocked.Exchange(ref location, value);
    }

    /// <summary>
    /// The same exchange for the unsigned types, done on the signed value of the same width.
    /// </summary>
    public static unsafe System.UIntPtr Exchange(ref System.UIntPtr location, System.UIntPtr value)
    {
      // Pinning keeps the address fixed while it is reinterpreted as an IntPtr pointer.
      fixed (System.UIntPtr* p = &location)
      {
        return (System.UIntPtr)(void*)System.Threading.Interlocked.Exchange(ref *(System.IntPtr*)p, (System.IntPtr)(void*)value);
      }
    }

    public static unsafe uint Exchange(ref uint location, uint value)
    {
      fixed (uint* p = &location)
      {
        // The unchecked cast restores the old value's bit pattern, so a stored -1 comes back as
        // 4294967295.
        return unchecked((uint)System.Threading.Interlocked.Exchange(ref *(int*)p, (int)value));
      }
    }
	}
}
