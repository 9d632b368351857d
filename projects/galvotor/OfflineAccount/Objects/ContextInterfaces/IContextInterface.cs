namespace galvotor.OfflineAccount.Objects.ContextInterfaces
{
    /// <summary>
    /// The context of the offline-account services: the common one.
    /// </summary>
    public interface IContextInterface : galvotor.Common.Objects.ContextInterfaces.IContextInterface
    {
    }
}
