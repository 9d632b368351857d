namespace galvotor.OffSite.Objects.ContextInterfaces
{
    /// <summary>
    /// The context of the OffSite services, with the OffSite synchronization client on top of the
    /// offline-account context.
    /// </summary>
    public interface IContextInterface : galvotor.OfflineAccount.Objects.ContextInterfaces.IContextInterface
    {
        galvotor.OffSite.WCFClients.SynchronizationClient OffSiteSynchronizationClient { get; set; }
    }
}
