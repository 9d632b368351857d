// ReSharper disable CheckNamespace
namespace galvotor.Common.Objects.Account.Enums
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Pending migration of a contract; None means nothing to migrate.
    /// </summary>
    public enum MigrationEnum
    {
        None = 0,
    }
}
