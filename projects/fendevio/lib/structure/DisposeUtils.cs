using System;

namespace fendevio.lib.structure
{
////////////////////////////////////////////////////////////////////////////////
/// Disposes objects that may be null.
public static class DisposeUtils
{
    public static void Exec( IDisposable x )
    {
        if ( x != null )
            x.Dispose();
    }

    /// <summary>
    /// Clears the reference first, then disposes the object it held.
    /// </summary>
    public static void Exec<T>( ref T x ) where T : class, IDisposable
    {
        T t = x;
        x = null;

        if ( t != null )
            t.Dispose();
    }
} // class DisposeUtils
////////////////////////////////////////////////////////////////////////////////
} // namespace fendevio.lib.structure
