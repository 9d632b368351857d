namespace galvotor.Library.WcfClientManager.DownloadService {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// The download service that alternate download hosts (and the portal) serve: a probe, the
    /// product files and the upload of distributed files (database dumps, log files).
    /// </summary>
    [ServiceContract(ConfigurationName="DownloadService.IDownloadService")]
    public interface IDownloadService
    {
        [OperationContract(Action="http://tempuri.org/IDownloadService/GetServerDateTimeUtc", ReplyAction="http://tempuri.org/IDownloadService/GetServerDateTimeUtcResponse")]
        CommunicationResultWrapperOfDateTimeOffset5F2dSckg GetServerDateTimeUtc();

        [OperationContract(Action="http://tempuri.org/IDownloadService/GetSpecificFile", ReplyAction="http://tempuri.org/IDownloadService/GetSpecificFileResponse")]
        System.IO.Stream GetSpecificFile(Guid buildFileId, galvotor.Library.OffSiteEnvironment.EnvironmentEnum branch);

        [OperationContract(Action="http://tempuri.org/IDownloadService/UploadDistributedFile", ReplyAction="http://tempuri.org/IDownloadService/UploadDistributedFileResponse")]
        void UploadDistributedFile(UploadStreamParameters request);
    }

    [DataContract(Name="CommunicationBaseResultWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationBaseResultWrapper {
        [DataMember] public string[] ErrorList { get; set; }
        [DataMember] public string[] InformationList { get; set; }
        [DataMember] public bool IsSuccessful { get; set; }
        [DataMember] public DateTimeOffset? LastServerTimeStamp { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfDateTimeOffset5F2dSckg", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfDateTimeOffset5F2dSckg : CommunicationBaseResultWrapper {
        [DataMember] public DateTimeOffset Result { get; set; }
    }

    /// <summary>
    /// A file to store on the download host: the branch, the encrypted time of the request
    /// (HashKey, DateTimeCipher), the file's key encrypted with that time's round-trip text
    /// (FileKey, StringCipher), the file name as headers and the content as the body.
    /// </summary>
    [MessageContract(WrapperName="UploadStreamParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadStreamParameters {
        [MessageHeader(Namespace="http://tempuri.org/")] public int Branch;
        [MessageHeader(Namespace="http://tempuri.org/")] public string HashKey;
        [MessageHeader(Namespace="http://tempuri.org/")] public string FileKey;
        [MessageHeader(Namespace="http://tempuri.org/")] public string FileName;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)] public System.IO.Stream StreamHolder;
    }
}
