namespace galvotor.Library
{
    /// <summary>
    /// Accessor of the library's hidden (scrambled) texts. Stand-in: it decodes nothing and returns
    /// a placeholder made from the id.
    /// </summary>
    internal static class n
    {
        internal static string ff(int id)
        {
            return "[str " + id + "]";
        }
    }
}
