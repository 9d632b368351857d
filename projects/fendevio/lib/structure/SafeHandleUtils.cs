using System;
using System.Runtime.InteropServices;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// SafeHandle calls that accept a null handle.
public static class SafeHandleUtils
{
    /// <summary>
    /// For a null handle success stays false and nothing is done.
    /// </summary>
    public static void DangerousAddRef( SafeHandle h, ref bool success )
    {
        if ( h != null )
            h.DangerousAddRef( ref success );
    }

    /// <summary>
    /// IntPtr.Zero for a null handle.
    /// </summary>
    public static IntPtr DangerousGetHandle( SafeHandle h )
    {
        if ( h == null )
            return IntPtr.Zero;

        return h.DangerousGetHandle();
    }
} // class SafeHandleUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
