namespace galvotor.Library.Proxies
{
    /// <summary>
    /// Resolves the hidden texts of galvotor.Library.Proxies by their ids. Stand-in that decodes nothing: each text is
    /// a placeholder made from its id.
    /// </summary>
    internal static class ResourceStrings
    {
        public static string an(int id)
        {
            return "[str " + id + "]";
        }
    }
}
