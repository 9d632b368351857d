// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Kind of a product version: only Plugin products are loaded by the plugin loader.
    /// </summary>
    public enum ProductTypeEnum
    {
        Application = 0,
        Plugin = 1,
    }
}
