namespace galvotor.Library.Language.Serialization.Parser
{
    /// <summary>
    /// Accessor of the serialization parser's hidden (scrambled) texts. Stand-in: it decodes nothing and returns a
    /// placeholder made from the id.
    /// </summary>
    internal static class StringResources
    {
        internal static string GetString(int id)
        {
            return "[str " + id + "]";
        }
    }
}
