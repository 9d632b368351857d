/*
 * Empty lock object; calls to its Conditional debug check compile away outside DEBUG builds.
 */
using System.Diagnostics;

namespace fendevio.data.oledb.structure
{
internal sealed class Structure_MTGuard
{
    public Structure_MTGuard() { }



    [Conditional("DEBUG")]
    public void Debug__CheckLockInCurrentThread()
    {
    }
}

}
