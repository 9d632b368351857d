namespace galvotor.Common.Profile.Tools
{
    /// <summary>
    /// Resolves the hidden texts of galvotor.Common.Profile by their ids. Stand-in that decodes
    /// nothing: each text is a placeholder made from its id.
    /// </summary>
    internal static class ResourceStrings
    {
        public static string GetString(int id)
        {
            return "[str " + id + "]";
        }
    }
}
