// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Which logo of a theme a theme file holds.
    /// </summary>
    public enum ThemeFileTypeEnum
    {
        SmallLogo = 0,
        LargeLogo = 1,
        PrintLogo = 2,
    }
}
