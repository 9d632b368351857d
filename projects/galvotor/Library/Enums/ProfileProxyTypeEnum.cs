/*
 * Proxy kinds for a profile, each tagged with a LanguageDisplayName attribute holding its readable
 * label.
 */
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Enums
{
    public enum ProfileProxyTypeEnum
    {
        [LanguageDisplayName("None")] None,
        [LanguageDisplayName("HTTP/1.1 with CONNECT method")] HTTP1_1,
        [LanguageDisplayName("SOCKS 4")] SOCKS4,
        [LanguageDisplayName("SOCKS 5")] SOCKS5
    }
}
