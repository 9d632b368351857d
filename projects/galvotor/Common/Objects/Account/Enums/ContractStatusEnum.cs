// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Status of a contract. Active is zero, so a synchronised contract counts as active.
    /// </summary>
    public enum ContractStatusEnum
    {
        Active = 0,
    }
}
