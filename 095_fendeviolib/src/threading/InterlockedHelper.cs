using System.Threading;

namespace fendevio.lib.threading
{
	public static class InterlockedHelper
	{
    /// <summary>
    /// Stores value and returns the prior contents as one atomic step.
    /// </summary>
    public static int Exchange(ref int location, int value)
    {
      return System.Threading.Interlocked.Exchange(ref location, value);
    }

    public static System.IntPtr Exchange(ref System.IntPtr location, System.IntPtr value)
    {
      return System.Threading.Interlocked.Exchange(ref location, value);
    }
	}
}
