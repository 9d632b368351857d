/*
 * Holds an optional reference in a public field. The explicit Dispose atomically takes and clears
 * it, then hands it as IDisposable to DisposeUtils.Exec, so a later Dispose passes null.
 */
using System;

using fendevio.lib.structure;

using System.Threading;

namespace fendevio.data.oledb.structure
{
internal class Structure_OptionalPtr<T> : IDisposable where T : class
{
    public T Ptr;

    public Structure_OptionalPtr()
    {
        Ptr = default(T);
    }

    public Structure_OptionalPtr(T ptr)
    {
        Ptr = ptr;
    }

    void IDisposable.Dispose()
    {
        T pValue = Interlocked.Exchange(ref Ptr, default(T));
        DisposeUtils.Exec(pValue as IDisposable);
    }
}
}
