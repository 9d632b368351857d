/// <summary>
/// Accessor of hidden (scrambled) texts called as global::StringTable.Get(id) and StringTable.cc(id).
/// Stand-in: it decodes nothing and returns a placeholder made from the id.
/// </summary>
internal static class StringTable
{
    internal static string Get(int id)
    {
        return "[str " + id + "]";
    }

    internal static string cc(int id)
    {
        return Get(id);
    }
}
