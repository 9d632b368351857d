/*
 * Declares two members: one taking a method name, the other a disposing flag.
 */
namespace fendevio.lib.details.structure
{
    internal interface Structure_IComponentLifeTerminator
    {
        // ithrow
        void ComponentLife__ThrowObjectDisposed(string ExecMethodName);

        void ComponentLife__Terminator(bool disposing);
    }
}
