/*
 * Lazily yields the process-wide default proxy, then the operating system's configured proxy.
 */
using System.Net;
using System.Collections.Generic;

namespace galvotor.Library.Proxies;

public static partial class ProxyManager
{
    public static IEnumerable<IWebProxy> GetAllProxies()
    {
        yield return WebRequest.DefaultWebProxy;
        // Runs only if the caller enumerates past the first item.
        yield return WebRequest.GetSystemWebProxy();
    }
}
