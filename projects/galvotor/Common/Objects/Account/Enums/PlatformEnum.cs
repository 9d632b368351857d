// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Platform of a contract: the portal's release channel (Development, Stable, Release) or the
    /// process bitness it asks for (Windows64Bits, All).
    /// </summary>
    public enum PlatformEnum
    {
        Development = 0,
        Stable = 1,
        Release = 2,
        All = 3,
        Windows64Bits = 4,
    }
}
