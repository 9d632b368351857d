// Stand-in for DevExpress: namespaces the project's code imports without using a type from them.
namespace DevExpress.XtraFilterEditor
{
    internal static class FilterEditorNamespace
    {
    }
}
