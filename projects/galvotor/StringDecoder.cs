/// <summary>
/// Accessor of hidden (scrambled) texts called as StringDecoder.GetString(id). Stand-in: it decodes
/// nothing and returns a placeholder made from the id.
/// </summary>
internal static class StringDecoder
{
    internal static string GetString(int id)
    {
        return "[str " + id + "]";
    }
}
