namespace galvotor.Common.UI
{
    /// <summary>
    /// Accessor of the part's hidden (scrambled) texts. Stand-in: it decodes nothing and returns
    /// a placeholder made from the id.
    /// </summary>
    internal static class StringResolver
    {
        internal static string Lookup(int id)
        {
            return "[str " + id + "]";
        }
    }
}
