/*
 * The client-side WCF contract of the portal's language service, together with its data and
 * message contracts. Plain results come back inside wrapper classes that also carry a success
 * flag, error and information lists and the server's last time stamp. Uploads use message
 * contracts whose headers carry branch and version and whose single body member is the stream.
 */
namespace galvotor.Library.WcfClientManager.LanguageService {
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    /// <summary>
    /// The portal's language service: the languages and their texts for the client, and the
    /// uploads of language files, build files and plugin config items that the build tools make.
    /// Languages and texts travel as the program's own Language and TranslationItem.
    /// </summary>
    [ServiceContract(ConfigurationName="LanguageService.ILanguageService")]
    public interface ILanguageService
    {
        /// <summary>
        /// Branch, Version and LanguageFile travel as SOAP headers, and the stream is the whole
        /// body, which is what a streamed transfer allows.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/UploadStream", ReplyAction="http://tempuri.org/ILanguageService/UploadStreamResponse")]
        void UploadStream(UploadStreamParameters request);

        /// <summary>
        /// The bare stream is the only parameter, so this upload carries no headers.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/HandleFullUploadBuildFile", ReplyAction="http://tempuri.org/ILanguageService/HandleFullUploadBuildFileResponse")]
        void HandleFullUploadBuildFile(System.IO.Stream buildFile);

        /// <summary>
        /// The build file is sent as a message contract, with Branch, Version and Publish as
        /// headers beside the stream.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/HandleUploadedBuildFile", ReplyAction="http://tempuri.org/ILanguageService/HandleUploadedBuildFileResponse")]
        void HandleUploadedBuildFile(UploadBuildFileParameters request);

        /// <summary>
        /// The file list goes out and comes back as one string, not as structured data.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/MarkUploadFilesWithExistingIds", ReplyAction="http://tempuri.org/ILanguageService/MarkUploadFilesWithExistingIdsResponse")]
        string MarkUploadFilesWithExistingIds(string buildUploadFiles);

        /// <summary>
        /// This has the same header-plus-stream layout as UploadStream, without a file-name header.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/UploadPluginConfigItemStream", ReplyAction="http://tempuri.org/ILanguageService/UploadPluginConfigItemStreamResponse")]
        void UploadPluginConfigItemStream(UploadPluginConfigItemStreamParameters request);

        /// <summary>
        /// The languages arrive in the wrapper's Result, next to its status fields.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/GetAvailableLanguages", ReplyAction="http://tempuri.org/ILanguageService/GetAvailableLanguagesResponse")]
        CommunicationResultWrapperOfArrayOfLanguage GetAvailableLanguages();

        [OperationContract(Action="http://tempuri.org/ILanguageService/SynchLanguageItemsForLanguage", ReplyAction="http://tempuri.org/ILanguageService/SynchLanguageItemsForLanguageResponse")]
        CommunicationResultWrapperOfArrayOfTranslationItem SynchLanguageItemsForLanguage(string languageCode, DateTimeOffset timeStamp);

        /// <summary>
        /// The pack arrives as a raw stream, which the caller reads and must dispose itself.
        /// </summary>
        [OperationContract(Action="http://tempuri.org/ILanguageService/GetSelectedLanguagePack", ReplyAction="http://tempuri.org/ILanguageService/GetSelectedLanguagePackResponse")]
        System.IO.Stream GetSelectedLanguagePack(Guid languagePackOid);
    }

    [DataContract(Name="CommunicationBaseResultWrapper", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationBaseResultWrapper {
        /// <summary>
        /// Each DataMember matches the portal's data contract by its property name within the
        /// namespace given above, so renaming a property breaks the match.
        /// </summary>
        [DataMember] public string[] ErrorList { get; set; }
        [DataMember] public string[] InformationList { get; set; }
        [DataMember] public bool IsSuccessful { get; set; }
        /// <summary>
        /// This is nullable, so a reply without a time stamp reads as null rather than as a default
        /// date.
        /// </summary>
        [DataMember] public DateTimeOffset? LastServerTimeStamp { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfArrayOfLanguage", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfArrayOfLanguage : CommunicationBaseResultWrapper {
        /// <summary>
        /// The program's own Language type is deserialized directly, so its data contract has to
        /// match what the portal sends.
        /// </summary>
        [DataMember] public galvotor.Library.Language.Objects.Language[] Result { get; set; }
    }

    [DataContract(Name="CommunicationResultWrapperOfArrayOfTranslationItem", Namespace="http://schemas.datacontract.org/2004/07/galvotor.Common.Objects.Communication")]
    public partial class CommunicationResultWrapperOfArrayOfTranslationItem : CommunicationBaseResultWrapper {
        [DataMember] public galvotor.Library.Language.Objects.TranslationItem[] Result { get; set; }
    }

    [MessageContract(WrapperName="UploadStreamParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadStreamParameters {
        /// <summary>
        /// Branch is a string here, while the download service's UploadStreamParameters carries it
        /// as an int.
        /// </summary>
        [MessageHeader(Namespace="http://tempuri.org/")] public string Branch;
        [MessageHeader(Namespace="http://tempuri.org/")] public string Version;
        [MessageHeader(Namespace="http://tempuri.org/")] public string LanguageFile;
        /// <summary>
        /// The stream has to stay the only body member for the message to be streamed.
        /// </summary>
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)] public System.IO.Stream StreamHolder;
    }

    [MessageContract(WrapperName="UploadBuildFileParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadBuildFileParameters {
        [MessageHeader(Namespace="http://tempuri.org/")] public string Branch;
        [MessageHeader(Namespace="http://tempuri.org/")] public string Version;
        [MessageHeader(Namespace="http://tempuri.org/")] public bool Publish;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)] public System.IO.Stream StreamHolder;
    }

    [MessageContract(WrapperName="UploadPluginConfigItemStreamParameters", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadPluginConfigItemStreamParameters {
        /// <summary>
        /// Branch and Version are headers here as well, and there is no publish flag.
        /// </summary>
        [MessageHeader(Namespace="http://tempuri.org/")] public string Branch;
        [MessageHeader(Namespace="http://tempuri.org/")] public string Version;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)] public System.IO.Stream StreamHolder;
    }
}
