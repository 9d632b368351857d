namespace galvotor.Library.WcfClientManager.DownloadRestService {

    /// <summary>
    /// The portal's service for large files, reached through ProxyManager.GetDownloadRestService
    /// with the streamed binding. No client of the program calls an operation of it.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DownloadRestService.IDownloadRestService")]
    public interface IDownloadRestService
    {
    }
}
