/// <summary>
/// Holds an XmlDownloaderBase handler and an enabled flag through plain getter and setter pairs,
/// with no checks linking the two values.
/// </summary>
internal sealed class HandlerHolder
{
    private XmlDownloaderBase handler;
    private bool enabled;

    public XmlDownloaderBase GetHandler()
    {
        return handler;
    }

    public void SetHandler(XmlDownloaderBase value)
    {
        handler = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }
}
