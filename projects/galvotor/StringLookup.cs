/// <summary>
/// Resolves the hidden texts of the OffSite service layer by their id. Stand-in: it decodes
/// nothing and returns a placeholder made from the id.
/// </summary>
internal static class StringLookup
{
    internal static string Get(int id)
    {
        return "[str " + id + "]";
    }
}
