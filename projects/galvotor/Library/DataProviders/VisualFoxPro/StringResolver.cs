namespace galvotor.Library.DataProviders.VisualFoxPro
{
    /// <summary>
    /// Accessor of the hidden (scrambled) texts of the FoxPro connection settings. Stand-in: it
    /// decodes nothing and returns a placeholder made from the id.
    /// </summary>
    internal static class StringResolver
    {
        internal static string ResolveString(int id)
        {
            return "[str 0x" + id.ToString("X8") + "]";
        }
    }
}
