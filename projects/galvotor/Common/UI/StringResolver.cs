namespace galvotor.Common.UI
{
    /// <summary>
    /// Accessor of the hidden (scrambled) texts of galvotor.Common.UI. Stand-in: it decodes
    /// nothing and returns a placeholder made from the id.
    /// </summary>
    internal static class StringResolver
    {
        internal static string Lookup(int id)
        {
            return "[str " + id + "]";
        }
    }
}
