// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Where a product is installed: Offsite products go below the local root per version, System
    /// products into the starter folder.
    /// </summary>
    public enum ProductScopeEnum
    {
        Offsite = 0,
        System = 1,
    }
}
