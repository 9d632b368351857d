/// <summary>
/// Accessor of the generic XML provider's hidden (scrambled) texts. Stand-in: it decodes nothing and returns a
/// placeholder made from the id ("str" and the id, e.g. "str-373315108"), which is also a valid
/// HTTP header name, URL piece and JSON key.
/// </summary>
internal static class StringResources
{
    internal static string GetString(int id)
    {
        return "str" + id;
    }
}
