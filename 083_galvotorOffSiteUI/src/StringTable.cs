/// <summary>
/// Accessor of hidden (scrambled) texts called as StringTable.cc(id). Stand-in: it decodes nothing
/// and returns a placeholder made from the id.
/// </summary>
internal static partial class StringTable
{
    internal static string cc(int id)
    {
        return "[str " + id + "]";
    }
}
