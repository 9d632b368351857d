/*
 * Disposal contract: report use after disposal by method name, and run termination.
 */
namespace fendevio.data.oledb.structure
{
    interface Structure_IComponentLifeTerminator
    {
        void ComponentLife__ThrowObjectDisposed(string ExecMethodName);
        void ComponentLife__Terminator(bool disposing);
    }
}
