// Stand-in for IQToolkit, written from the callers in this project (not the original library).
// Callers import these two namespaces (AccountService, DocumentService) but use
// no type from them; a namespace exists only while it holds a type.
namespace IQToolkit.Ordering
{
    internal static class NamespaceMarker
    {
    }
}

namespace IQToolkit.Data.Mapping
{
    internal static class NamespaceMarker
    {
    }
}
