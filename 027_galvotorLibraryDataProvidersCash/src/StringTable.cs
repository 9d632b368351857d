/// <summary>
/// Accessor of hidden (scrambled) texts called as global::StringTable.Get(id). Stand-in: it decodes
/// nothing and returns a placeholder made from the id.
/// </summary>
internal static partial class StringTable
{
    internal static string Get(int id)
    {
        return "[str " + id + "]";
    }
}
