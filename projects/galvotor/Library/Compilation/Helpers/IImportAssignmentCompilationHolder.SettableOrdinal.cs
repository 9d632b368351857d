/*
 * Declares a holder whose column ordinal callers can both read and assign.
 */
namespace galvotor.Library.Compilation.Helpers
{
    public interface IImportAssignmentCompilationHolder
    {
        int Ordinal { get; set; }
    }
}
